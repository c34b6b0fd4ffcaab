/*
 * HTTP endpoints for Xc_Ccoblp parameter rows, built on CoreDbContext.xc_ccoblp. They offer a list
 * filtered by use_levela, plus get, update, create and delete by id. Each action resolves the row
 * through the injected context and saves straight away. Routes include the action name, for
 * example api/Xc_Ccoblp/GetXc_Ccoblp/3.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.Context;
using CreateLandReport.Models;

//资产评估-教育类-成本估价法参数表
namespace CreateLandReport.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Xc_CcoblpController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public Xc_CcoblpController(CoreDbContext context)
        {
            _context = context;
        }

        //查询所有的Xc_Ccoblp数据
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Xc_Ccoblp>>> Getxc_ccoblp(int level)
        {
            // If the request has no level parameter, the int binds to 0 and only level-0 rows are
            // returned.
            if (_context.xc_ccoblp == null)
            {
                return NotFound();
            }
            // The filter runs in memory after every row is loaded, not in SQL. A level that
            // matches no rows returns an empty list with status 200.
            var items = await _context.xc_ccoblp.ToListAsync();
            return items.Where(t => t.use_levela == level).ToList();
        }

        // 根据ID查询特定Xc_Ccoblp
        [HttpGet("{id}")]
        public async Task<ActionResult<Xc_Ccoblp>> GetXc_Ccoblp(int id)
        {
            if (_context.xc_ccoblp == null)
            {
                return NotFound();
            }
            var xc_Ccoblp = await _context.xc_ccoblp.FindAsync(id);

            if (xc_Ccoblp == null)
            {
                return NotFound();
            }

            return xc_Ccoblp;
        }

        // 修改特定Xc_Ccoblp
        [HttpPut("{id}")]
        public async Task<IActionResult> PutXc_Ccoblp(int id, Xc_Ccoblp xc_Ccoblp)
        {
            // A mismatch between the id in the URL and the id in the body returns 400 before the
            // database is touched.
            if (id != xc_Ccoblp.id)
            {
                return BadRequest();
            }

            // Setting the state to Modified without loading the row makes EF write every property.
            // Properties missing from the request body overwrite the stored values with defaults.
            _context.Entry(xc_Ccoblp).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // When the save reports a concurrency conflict, existence is checked again. If the
                // row was deleted the request returns 404, otherwise the exception propagates.
                if (!Xc_CcoblpExists(id))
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


        // 添加新的Xc_Ccoblp
        [HttpPost]
        public async Task<ActionResult<Xc_Ccoblp>> PostXc_Ccoblp(Xc_Ccoblp xc_Ccoblp)
        {
            if (_context.xc_ccoblp == null)
            {
                return Problem("Entity set 'CoreDbContext.xc_ccoblp'  is null.");
            }
            _context.xc_ccoblp.Add(xc_Ccoblp);
            await _context.SaveChangesAsync();

            // The 201 response points its Location header at GetXc_Ccoblp, using the key that was
            // filled in when the new row was saved.
            return CreatedAtAction("GetXc_Ccoblp", new { id = xc_Ccoblp.id }, xc_Ccoblp);
        }

        // 删除特定Xc_Ccoblp数据
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteXc_Ccoblp(int id)
        {
            if (_context.xc_ccoblp == null)
            {
                return NotFound();
            }
            // An id that is not found returns 404 and removes nothing.
            var xc_Ccoblp = await _context.xc_ccoblp.FindAsync(id);
            if (xc_Ccoblp == null)
            {
                return NotFound();
            }

            _context.xc_ccoblp.Remove(xc_Ccoblp);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Xc_CcoblpExists(int id)
        {
            // This returns false both when no row has the id and when the set itself is null.
            return (_context.xc_ccoblp?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
