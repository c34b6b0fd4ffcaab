/*
 * REST create, read, update and delete endpoints for Rr_Price rows, working directly on
 * CoreDbContext.rr_price. Every write is saved at once with SaveChangesAsync. No separate service
 * or repository layer sits in between. If the entity set is null, reads and deletes return 404 and
 * POST returns a Problem response.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using CreateLandReport.Context;
using CreateLandReport.Models;

//资产评估-文物古建类-估算系数
namespace CreateLandReport.Controllers
{
    /// <summary>
    /// The route includes the action name, so both GET methods share the path
    /// api/Rr_Price/GetRr_Price. The by-id overload adds a trailing {id} segment, as in
    /// api/Rr_Price/GetRr_Price/5.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class Rr_PriceController : ControllerBase
    {
        private readonly CoreDbContext _context;

        public Rr_PriceController(CoreDbContext context)
        {
            _context = context;
        }

        //查询所有的Rr_Price数据
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Rr_Price>>> GetRr_Price()
        {
            if (_context.rr_price == null)
            {
                return NotFound();
            }
            return await _context.rr_price.ToListAsync();
        }

        // 根据ID查询特定Rr_Price
        [HttpGet("{id}")]
        public async Task<ActionResult<Rr_Price>> GetRr_Price(int id)
        {
            if (_context.rr_price == null)
            {
                return NotFound();
            }
            // FindAsync returns an entity this context already tracks before it queries the
            // database. A missing key gives null, which becomes 404.
            var rr_Price = await _context.rr_price.FindAsync(id);

            if (rr_Price == null)
            {
                return NotFound();
            }

            return rr_Price;
        }

        // 修改特定Rr_Price
        [HttpPut("{id}")]
        public async Task<IActionResult> PutRr_Price(int id, Rr_Price rr_Price)
        {
            // The key in the route must equal the key in the body, otherwise the request returns
            // 400. The body's id chooses which row is updated.
            if (id != rr_Price.id)
            {
                return BadRequest();
            }

            // The row is not loaded first. Marking the detached entity Modified writes every
            // column, so any property left out of the JSON body is saved as its default value.
            _context.Entry(rr_Price).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency exception here usually means no row matched the key. If the row is
                // really gone the request returns 404, and any other cause is rethrown.
                if (!Rr_PriceExists(id))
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

        // 添加新的Rr_Price
        [HttpPost]
        public async Task<ActionResult<Rr_Price>> PostRr_Price(Rr_Price rr_Price)
        {
            if (_context.rr_price == null)
            {
                return Problem("Entity set 'CoreDbContext.Rr_Price'  is null.");
            }
            _context.rr_price.Add(rr_Price);
            await _context.SaveChangesAsync();

            // After SaveChangesAsync, rr_Price.id holds the saved key. The 201 response therefore
            // carries a Location header pointing at the by-id GetRr_Price route.
            return CreatedAtAction("GetRr_Price", new { id = rr_Price.id }, rr_Price );
        }

        // 删除特定Rr_Price数据
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteRr_Price(int id)
        {
            if (_context.rr_price == null)
            {
                return NotFound();
            }
            var rr_Price = await _context.rr_price.FindAsync(id);
            if (rr_Price == null)
            {
                return NotFound();
            }

            _context.rr_price.Remove(rr_Price);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool Rr_PriceExists(int id)
        {
            // If the set is null, the conditional access yields null, and GetValueOrDefault turns
            // that into false.
            return (_context.rr_price?.Any(e => e.id == id)).GetValueOrDefault();
        }
    }
}
