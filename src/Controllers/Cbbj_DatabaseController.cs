/*
 * Serves HTTP CRUD endpoints over the cbbj_database set of CoreDbContext, with the same structure
 * as the appraiser controller. Reads return the whole table or one row found by key; PUT replaces
 * a row whose id matches the route; POST inserts and answers 201 with a link to the single-row
 * GET; DELETE removes by key. A null DbSet gives 404 on reads and deletes and a 500 problem
 * response on POST, and a concurrency failure on update maps to 404 only when the row no longer
 * exists.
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
using CreateLandReport.Models;
namespace CreateLandReport.Controllers
{
    /// <summary>
    /// With [action] in the route, URLs look like api/Cbbj_Database/GetCbbj_Database/3.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Cbbj_DatabaseController : ControllerBase
    {
        /// <summary>
        /// Every action uses this one injected context; tracked changes are sent only on
        /// SaveChangesAsync.
        /// </summary>
        private readonly CoreDbContext _context;

        public Cbbj_DatabaseController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<CreateLandReport.Models.Cbbj_Database>>> Getcbbj_database()
        {
          if (_context.cbbj_database == null)
          {
              return NotFound();
          }
            // ToListAsync loads every row with no paging or filter.
            return await _context.cbbj_database.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<CreateLandReport.Models.Cbbj_Database>> GetCbbj_Database(int id)
        {
          if (_context.cbbj_database == null)
          {
              return NotFound();
          }
            var cbbj_Database = await _context.cbbj_database.FindAsync(id);

            if (cbbj_Database == null)
            {
                return NotFound();
            }

            return cbbj_Database;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutCbbj_Database(int id, CreateLandReport.Models.Cbbj_Database cbbj_Database)
        {
            // A body whose id differs from the route id is rejected with 400 before any tracking
            // happens.
            if (id != cbbj_Database.id)
            {
                return BadRequest();
            }

            // Attaching as Modified updates all columns from the request body, not only the ones
            // the client sent.
            _context.Entry(cbbj_Database).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Distinguishes a deleted row (404) from a real conflict on an existing row
                // (rethrown).
                if (!Cbbj_DatabaseExists(id))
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
        public async Task<ActionResult<CreateLandReport.Models.Cbbj_Database>> PostCbbj_Database(CreateLandReport.Models.Cbbj_Database cbbj_Database)
        {
          if (_context.cbbj_database == null)
          {
              // Problem produces a 500 response carrying this text as its detail.
              return Problem("Entity set 'CoreDbContext.cbbj_database'  is null.");
          }
            _context.cbbj_database.Add(cbbj_Database);
            await _context.SaveChangesAsync();

            // The first argument must stay equal to the GET action's method name or the Location
            // link cannot be built.
            return CreatedAtAction("GetCbbj_Database", new { id = cbbj_Database.id }, cbbj_Database);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteCbbj_Database(int id)
        {
            if (_context.cbbj_database == null)
            {
                return NotFound();
            }
            // The row is loaded first because Remove needs a tracked entity; a missing id returns
            // 404 without a save.
            var cbbj_Database = await _context.cbbj_database.FindAsync(id);
            if (cbbj_Database == null)
            {
                return NotFound();
            }

            _context.cbbj_database.Remove(cbbj_Database);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Cbbj_DatabaseExists(int id)
        {
            // Returns false both when no row has this id and when the DbSet is null.
            return (_context.cbbj_database?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
