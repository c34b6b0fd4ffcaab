/*
 * Exposes create, read, update and delete endpoints for Land_Project records over the injected
 * CoreDbContext, plus a check for whether a project has a stored path. Because the class route
 * includes [action], each endpoint is reached by its method name, for example
 * api/Land_Project/PathExist/5. New records get their projectid here as one more than the current
 * largest, and updates replace the whole entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.Context;
using CreateLandReport.Models;

namespace CreateLandReport.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Land_ProjectController : ControllerBase
    {

        private readonly CoreDbContext _context;

        public Land_ProjectController(CoreDbContext context)
        {
            _context = context;
        }

        // GET: api/Land_Project
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Land_Project>>> Getland_project()
        {
          // A null land_project set is answered with 404 instead of an empty list.
          if (_context.land_project == null)
          {
              return NotFound();
          }
            return await _context.land_project.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<Land_Project>> GetLand_Project(int id)
        {
            if (_context.land_project == null)
            {
                return NotFound();
            }
            var land_project = await _context.land_project.FindAsync(id);
            if (land_project == null)
            {
                return NotFound();
            }
            return land_project;
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<bool>> PathExist(int id)
        {
            if (_context.land_project == null)
            {
                return NotFound();
            }
            var land_project = await _context.land_project.FindAsync(id);
            if (land_project == null)
            {
                return NotFound();
            }
            // A null path and an empty string both report false; any other text, even whitespace,
            // counts as existing.
            if (land_project.p_path == null || land_project.p_path.Length == 0) return false;
            return true;
        }

        // PUT: api/Land_Project/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPut("{id}")]
        public async Task<IActionResult> PutLand_Project(int id, Land_Project land_Project)
        {
            // The route id must match the body's projectid, or nothing is saved and 400 is
            // returned.
            if (id != land_Project.projectid)
            {
                return BadRequest();
            }

            // Marking the attached entity Modified makes SaveChangesAsync write every mapped
            // column, so properties omitted from the request body are overwritten with their
            // default values.
            _context.Entry(land_Project).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure on a row that no longer exists becomes 404; any other
                // concurrency failure is rethrown.
                if (!Land_ProjectExists(id))
                {
                    return NotFound();
                }
                else
                {
                    throw;
                }
            }

            return NoContent();
        }

        // POST: api/Land_Project
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPost]
        public async Task<ActionResult<Land_Project>> PostLand_Project(Land_Project land_Project)
        {   
            // The whole table is loaded to find the next id: existing ids 1, 2 and 7 give 8, gaps
            // are never reused, and an empty table starts at 1. Any projectid sent by the client
            // is replaced.
            int firstProjectId = 1;
            var land_projects = await _context.land_project.ToListAsync();
            if (land_projects.Count() == 0)
            {
                land_Project.projectid = firstProjectId;
            }
            else
            {
                land_Project.projectid = land_projects
                    .OrderByDescending(t=>t.projectid)
                    .First().projectid + 1;
            }
            _context.land_project.Add(land_Project);
            await _context.SaveChangesAsync();
            // Returns 201 with a location built from the GetLand_Project action and the new id.
            return CreatedAtAction("GetLand_Project", new { id = land_Project.projectid }, land_Project);
        }

        // DELETE: api/Land_Project/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteLand_Project(int id)
        {
            if (_context.land_project == null)
            {
                return NotFound();
            }
            var land_Project = await _context.land_project.FindAsync(id);
            if (land_Project == null)
            {
                return NotFound();
            }

            _context.land_project.Remove(land_Project);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Land_ProjectExists(int id)
        {
            // If land_project is null, the null-conditional yields a null bool, which
            // GetValueOrDefault turns into false.
            return (_context.land_project?.Any(e => e.projectid == id)).GetValueOrDefault();
        }
    }
}
