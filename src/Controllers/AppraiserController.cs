/*
 * Exposes create, read, update and delete endpoints for the land_appraiser entity set of
 * CoreDbContext over HTTP. Each action receives the per-request context through the constructor,
 * queries or changes the set with Entity Framework Core, and turns the result into an HTTP status:
 * 200 with data, 201 on create, 204 on update or delete, 404 when the set or row is missing, and
 * 400 on an id mismatch. Writes only reach the database when SaveChangesAsync runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport;
using CreateLandReport.Context;
namespace CreateLandReport.Controllers
{
    /// <summary>
    /// Because [action] is in the template, the method name is part of each URL, and the {id}
    /// templates are appended to it, e.g. GET api/Appraiser/GetAppraiser/5.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class AppraiserController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public AppraiserController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<CreateLandReport.Models.Land_Appraiser>>> Getappraisers()
        {
          // If the DbSet is null the action returns 404 rather than an empty list; an empty table
          // still returns 200 with [].
          if (_context.land_appraiser == null)
          {
              return NotFound();
          }
            return await _context.land_appraiser.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<CreateLandReport.Models.Land_Appraiser>> GetAppraiser(int id)
        {
          if (_context.land_appraiser == null)
          {
              return NotFound();
          }
            // FindAsync searches by primary key and checks entities already tracked by this
            // context before querying.
            var appraiser = await _context.land_appraiser.FindAsync(id);

            if (appraiser == null)
            {
                return NotFound();
            }

            return appraiser;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutAppraiser(int id, CreateLandReport.Models.Land_Appraiser appraiser)
        {
            // The route id and the body id must agree, e.g. PUT .../PutAppraiser/5 with a body id
            // of 6 gives 400 and nothing is saved.
            if (id != appraiser.id)
            {
                return BadRequest();
            }

            // Marking the entity Modified makes the save write every mapped column, so properties
            // left out of the JSON are stored as their defaults.
            _context.Entry(appraiser).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency exception here means no row was updated; if the row is gone the
                // action answers 404, otherwise the exception is rethrown.
                if (!AppraiserExists(id))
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

        [HttpPost]
        public async Task<ActionResult<CreateLandReport.Models.Land_Appraiser>> PostAppraiser(CreateLandReport.Models.Land_Appraiser appraiser)
        {
          if (_context.land_appraiser == null)
          {
              return Problem("Entity set 'CoreDbContext.appraisers'  is null.");
          }
            _context.land_appraiser.Add(appraiser);
            await _context.SaveChangesAsync();

            // The save runs first so a database-generated id is on the entity; the Location header
            // then points at GetAppraiser with that id.
            return CreatedAtAction("GetAppraiser", new { id = appraiser.id }, appraiser);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteAppraiser(int id)
        {
            if (_context.land_appraiser == null)
            {
                return NotFound();
            }
            var appraiser = await _context.land_appraiser.FindAsync(id);
            if (appraiser == null)
            {
                return NotFound();
            }

            _context.land_appraiser.Remove(appraiser);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool AppraiserExists(int id)
        {
            // The null-conditional plus GetValueOrDefault makes a null DbSet count as "does not
            // exist".
            return (_context.land_appraiser?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
