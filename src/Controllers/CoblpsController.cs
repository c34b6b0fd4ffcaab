/*
 * Serves HTTP endpoints that list, fetch, replace, create and delete Coblp rows through the coblp
 * set of CoreDbContext. Every action uses the single injected context and saves before returning,
 * so no change outlives its request. The route includes the action name, so a read of id 5 is GET
 * api/Coblps/GetCoblp/5. A missing row gives 404 on both update and delete. Delete finds this out
 * by looking the row up, while update finds it out only when saving fails.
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
    public class CoblpsController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public CoblpsController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<Coblp>>> GetCoblp()
        {
          // A null entity set answers 404 instead of throwing, which keeps it apart from an empty
          // table, which returns 200 with an empty list.
          if (_context.coblp == null)
          {
              return NotFound();
          }
            return await _context.coblp.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<Coblp>> GetCoblp(int id)
        {
          if (_context.coblp == null)
          {
              return NotFound();
          }
            var coblp = await _context.coblp.FindAsync(id);

            if (coblp == null)
            {
                return NotFound();
            }

            return coblp;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutCoblp(int id, Coblp coblp)
        {
            if (id != coblp.id)
            {
                return BadRequest();
            }

            // Marking the detached entity Modified makes EF Core write every column from the
            // request body, so a property left out of the JSON is saved as its default value.
            _context.Entry(coblp).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // EF Core raises this when the UPDATE touches no row. If no row with the id exists
                // the caller gets 404; otherwise the exception is rethrown.
                if (!CoblpExists(id))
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
        public async Task<ActionResult<Coblp>> PostCoblp(Coblp coblp)
        {
          if (_context.coblp == null)
          {
              return Problem("Entity set 'CoreDbContext.Coblp'  is null.");
          }
            _context.coblp.Add(coblp);
            await _context.SaveChangesAsync();

            return CreatedAtAction("GetCoblp", new { id = coblp.id }, coblp);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteCoblp(int id)
        {
            if (_context.coblp == null)
            {
                return NotFound();
            }
            var coblp = await _context.coblp.FindAsync(id);
            if (coblp == null)
            {
                return NotFound();
            }

            _context.coblp.Remove(coblp);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool CoblpExists(int id)
        {
            // With a null set the ?. yields a null bool, which GetValueOrDefault turns into false,
            // so PutCoblp then answers 404.
            return (_context.coblp?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
