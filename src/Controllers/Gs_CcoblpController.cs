/*
 * Gives the gs_ccoblp set of CoreDbContext the same five HTTP operations: list all, fetch by id,
 * replace, insert and delete. The list action is named Getgs_ccoblp and the single fetch
 * GetGs_Ccoblp. Because the route carries the action name, these map to api/Gs_Ccoblp/Getgs_ccoblp
 * and api/Gs_Ccoblp/GetGs_Ccoblp/{id}. Each request's changes are saved by the action that makes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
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
    public class Gs_CcoblpController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public Gs_CcoblpController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<Gs_Ccoblp>>> Getgs_ccoblp()
        {
          if (_context.gs_ccoblp == null)
          {
              return NotFound();
          }
            return await _context.gs_ccoblp.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<Gs_Ccoblp>> GetGs_Ccoblp(int id)
        {
          if (_context.gs_ccoblp == null)
          {
              return NotFound();
          }
            // FindAsync returns an entity already tracked by this context without a query, and
            // otherwise looks the key up in the database.
            var gs_Ccoblp = await _context.gs_ccoblp.FindAsync(id);

            if (gs_Ccoblp == null)
            {
                return NotFound();
            }

            return gs_Ccoblp;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutGs_Ccoblp(int id, Gs_Ccoblp gs_Ccoblp)
        {
            // The id in the URL must match the body's id: PUT .../PutGs_Ccoblp/7 carrying id 8 is
            // refused with 400 before anything is tracked.
            if (id != gs_Ccoblp.id)
            {
                return BadRequest();
            }

            _context.Entry(gs_Ccoblp).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                if (!Gs_CcoblpExists(id))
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
        public async Task<ActionResult<Gs_Ccoblp>> PostGs_Ccoblp(Gs_Ccoblp gs_Ccoblp)
        {
          // A null set yields a 500 problem response here, not the 404 that the read and delete
          // actions use.
          if (_context.gs_ccoblp == null)
          {
              return Problem("Entity set 'CoreDbContext.gs_ccoblp'  is null.");
          }
            _context.gs_ccoblp.Add(gs_Ccoblp);
            await _context.SaveChangesAsync();

            // The id is read after saving, so if the database generates the key, the value EF Core
            // copies back into the entity appears in the Location URL. That URL is built from the
            // GetGs_Ccoblp action, so this string must stay in step with that method's name.
            return CreatedAtAction("GetGs_Ccoblp", new { id = gs_Ccoblp.id }, gs_Ccoblp);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteGs_Ccoblp(int id)
        {
            if (_context.gs_ccoblp == null)
            {
                return NotFound();
            }
            var gs_Ccoblp = await _context.gs_ccoblp.FindAsync(id);
            if (gs_Ccoblp == null)
            {
                return NotFound();
            }

            _context.gs_ccoblp.Remove(gs_Ccoblp);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Gs_CcoblpExists(int id)
        {
            return (_context.gs_ccoblp?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
