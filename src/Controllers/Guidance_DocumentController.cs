/*
 * Maps HTTP requests onto the guidance_document set of CoreDbContext so clients can list, read,
 * overwrite, add and remove Guidance_Document rows. Each action checks that the set exists, acts
 * through the injected context and commits with SaveChangesAsync before answering. [ApiController]
 * binds the Guidance_Document argument from the JSON body and rejects an invalid model with 400
 * before the action runs. Success codes follow REST habit: 200 with data for reads, 201 with a
 * Location header for creates, and 204 for update and delete.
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
    public class Guidance_DocumentController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public Guidance_DocumentController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult<IEnumerable<Guidance_Document>>> Getguidance_document()
        {
          if (_context.guidance_document == null)
          {
              return NotFound();
          }
            return await _context.guidance_document.ToListAsync();
        }

        [HttpGet("{id}")]
        public async Task<ActionResult<Guidance_Document>> GetGuidance_Document(int id)
        {
          if (_context.guidance_document == null)
          {
              return NotFound();
          }
            var guidance_Document = await _context.guidance_document.FindAsync(id);

            if (guidance_Document == null)
            {
                return NotFound();
            }

            return guidance_Document;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutGuidance_Document(int id, Guidance_Document guidance_Document)
        {
            if (id != guidance_Document.id)
            {
                return BadRequest();
            }

            _context.Entry(guidance_Document).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Reached when the save affected no row. Guidance_DocumentExists queries again, so
                // an id that was deleted or never created answers 404 and any other cause
                // propagates.
                if (!Guidance_DocumentExists(id))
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
        public async Task<ActionResult<Guidance_Document>> PostGuidance_Document(Guidance_Document guidance_Document)
        {
          if (_context.guidance_document == null)
          {
              return Problem("Entity set 'CoreDbContext.guidance_document'  is null.");
          }
            _context.guidance_document.Add(guidance_Document);
            await _context.SaveChangesAsync();

            return CreatedAtAction("GetGuidance_Document", new { id = guidance_Document.id }, guidance_Document);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteGuidance_Document(int id)
        {
            if (_context.guidance_document == null)
            {
                return NotFound();
            }
            // The row is loaded first both to answer 404 for an unknown id and to give Remove a
            // tracked instance. Deletion therefore costs a lookup plus the DELETE sent on save.
            var guidance_Document = await _context.guidance_document.FindAsync(id);
            if (guidance_Document == null)
            {
                return NotFound();
            }

            _context.guidance_document.Remove(guidance_Document);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Guidance_DocumentExists(int id)
        {
            // Any is translated into an existence query, so no entity is loaded; a null set gives
            // false.
            return (_context.guidance_document?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
