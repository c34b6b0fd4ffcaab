/*
 * HTTP endpoints for Wz_Ccoblp parameter rows: a list filtered by level, plus get, update, create
 * and delete by id. All of them act through CoreDbContext.wz_ccoblp. Routes include the action
 * name, as in api/Wz_Ccoblp/Getwz_ccoblp?level=2. Changes are saved on each request, and a
 * concurrency failure during update is checked against the row's existence.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.Context;
using CreateLandReport.Models;

//资产评估-文物古建类-成本估价法参数表
namespace CreateLandReport.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Wz_CcoblpController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public Wz_CcoblpController(CoreDbContext context)
        {
            _context = context;
        }

        //查询所有的Wz_Ccoblp数据
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Wz_Ccoblp>>> Getwz_ccoblp(int level)
        {
            // The level comes from the query string. Because it is an int, leaving it out binds 0,
            // so only rows whose use_levela is 0 are returned.
            if (_context.wz_ccoblp == null)
            {
                return NotFound();
            }
            // The whole table is read into memory and then filtered in C#. For example, level=2
            // returns just the rows where use_levela equals 2. If nothing matches, the result is
            // an empty list with status 200, not 404.
            var items = await _context.wz_ccoblp.ToListAsync();
            return items.Where(t => t.use_levela == level).ToList();
        }

        // 根据ID查询特定Wz_Ccoblp
        [HttpGet("{id}")]
        public async Task<ActionResult<Wz_Ccoblp>> GetWz_Ccoblp(int id)
        {
            if (_context.wz_ccoblp == null)
            {
                return NotFound();
            }
            var wz_Ccoblp = await _context.wz_ccoblp.FindAsync(id);

            if (wz_Ccoblp == null)
            {
                return NotFound();
            }

            return wz_Ccoblp;
        }

        // 修改特定Wz_Ccoblp
        [HttpPut("{id}")]
        public async Task<IActionResult> PutWz_Ccoblp(int id, Wz_Ccoblp wz_Ccoblp)
        {
            // The route id and the body id must agree, otherwise the request returns 400.
            if (id != wz_Ccoblp.id)
            {
                return BadRequest();
            }

            // The entity is attached as Modified without reading the stored row, so all of its
            // columns are overwritten, including any the client left at default values.
            _context.Entry(wz_Ccoblp).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // DbUpdateConcurrencyException is raised when the UPDATE affected no rows. A
                // missing row becomes 404, and any other cause is rethrown.
                if (!Wz_CcoblpExists(id))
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


        // 添加新的Wz_Ccoblp
        [HttpPost]
        public async Task<ActionResult<Wz_Ccoblp>> PostWz_Ccoblp(Wz_Ccoblp wz_Ccoblp)
        {
            if (_context.wz_ccoblp == null)
            {
                return Problem("Entity set 'CoreDbContext.wz_ccoblp'  is null.");
            }
            _context.wz_ccoblp.Add(wz_Ccoblp);
            await _context.SaveChangesAsync();

            // The id assigned on save goes into the Location header of the 201 response, which
            // points at GetWz_Ccoblp.
            return CreatedAtAction("GetWz_Ccoblp", new { id = wz_Ccoblp.id }, wz_Ccoblp );
        }

        // 删除特定Wz_Ccoblp数据
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteWz_Ccoblp(int id)
        {
            if (_context.wz_ccoblp == null)
            {
                return NotFound();
            }
            // Deleting needs the entity to be loaded first. An unknown id returns 404 before
            // anything is removed.
            var wz_Ccoblp = await _context.wz_ccoblp.FindAsync(id);
            if (wz_Ccoblp == null)
            {
                return NotFound();
            }

            _context.wz_ccoblp.Remove(wz_Ccoblp);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Wz_CcoblpExists(int id)
        {
            // A null set gives null here, and GetValueOrDefault maps that to false.
            return (_context.wz_ccoblp?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
