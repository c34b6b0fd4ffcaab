/*
 * Exposes create, read, update and delete HTTP actions over the land_case set of CoreDbContext.
 * Lookups by id go through FindAsync, and each change is written with SaveChangesAsync. The update
 * action marks the posted entity as Modified and, if saving throws a concurrency exception, calls
 * Land_CaseExists to choose between a 404 and rethrowing.
 */
using CreateLandReport.Context;
using CreateLandReport.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace CreateLandReport.Controllers
{
    /// <summary>
    /// The template includes the action name, so GET api/Land_Case/GetLand_Case/5 reaches
    /// GetLand_Case with id 5.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Land_CaseController : ControllerBase
    {
        /// <summary>
        /// Injected through the constructor and shared by every action in this controller.
        /// </summary>
        private readonly CoreDbContext _context;

        public Land_CaseController(CoreDbContext context)
        {
            _context = context;
        }
        /// <summary>
        /// 取得各案件資料
        /// </summary>
        // GET: api/Land_Case/Getland_case
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Land_Case>>> Getland_case()
        {
          if (_context.land_case == null)
          {
              return NotFound();
          }
            return await _context.land_case.ToListAsync();
        }
        /// <summary>
        /// 依照Id取得案件資料
        /// </summary>
        // GET: api/Land_Case/GetLand_Case/5
        [HttpGet("{id}")]
        public async Task<ActionResult<Land_Case>> GetLand_Case(int id)
        {
          if (_context.land_case == null)
          {
              return NotFound();
          }
            var land_Case = await _context.land_case.FindAsync(id);

            if (land_Case == null)
            {
                return NotFound();
            }

            return land_Case;
        }
        /// <summary>
        /// 更新案件資料
        /// </summary>
        // PUT: api/Land_Case/PutLand_Case/5
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPut("{id}")]
        public async Task<IActionResult> PutLand_Case(int id, Land_Case land_Case)
        {
            // The route id must equal the body id, so PUT .../PutLand_Case/5 with body id 6
            // returns 400 without touching the database.
            if (id != land_Case.id)
            {
                return BadRequest();
            }

            // Attaching as Modified makes saving update every column of the row without loading it
            // first.
            _context.Entry(land_Case).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // Saving throws this when the targeted row was not updated; a missing row becomes
                // 404, and any other cause propagates.
                if (!Land_CaseExists(id))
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
        /// <summary>
        /// 創建案件資料
        /// </summary>
        // POST: api/Land_Case/PostLand_Case
        // To protect from overposting attacks, see https://go.microsoft.com/fwlink/?linkid=2123754
        [HttpPost]
        public async Task<ActionResult<Land_Case>> PostLand_Case(Land_Case land_Case)
        {
          if (_context.land_case == null)
          {
              return Problem("Entity set 'CoreDbContext.land_case'  is null.");
          }
            _context.land_case.Add(land_Case);
            await _context.SaveChangesAsync();

            // Returns 201 with a Location built from the GetLand_Case action and the entity's id
            // after saving.
            return CreatedAtAction("GetLand_Case", new { id = land_Case.id }, land_Case);
        }
        /// <summary>
        /// 刪除案件資料
        /// </summary>
        // DELETE: api/Land_Case/DeleteLand_Case/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteLand_Case(int id)
        {
            if (_context.land_case == null)
            {
                return NotFound();
            }
            var land_Case = await _context.land_case.FindAsync(id);
            if (land_Case == null)
            {
                return NotFound();
            }

            _context.land_case.Remove(land_Case);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Land_CaseExists(int id)
        {
            // The ?. yields null when the set is null, and GetValueOrDefault turns that null into
            // false.
            return (_context.land_case?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
