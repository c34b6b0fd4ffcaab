/*
 * Exposes create, read, update and delete endpoints for land_material rows over HTTP, each action
 * working through the injected EF Core context and returning the usual status codes: 404 for a
 * missing set or row, 400 for a mismatched id, 201 or 204 on success. The controller also holds
 * template paths, keyed by district or town name, along with directory paths and descriptive texts
 * for service levels. Routes take the form api/Land_Material/{action}, plus an id segment where
 * the attribute adds one.
 */
using CreateLandReport;
using CreateLandReport.Context;
using CreateLandReport.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CreateLandReport.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public partial class Land_MaterialController : ControllerBase
    {
        /// <summary>
        /// Set once by the constructor; every action reads and saves land_material through this
        /// context.
        /// </summary>
        private readonly CoreDbContext _context;
        /// <summary>
        /// Descriptive texts for the five-, six- and seven-connection site servicing levels, each
        /// listing the utilities it includes.
        /// </summary>
        protected string wtDes = "五通，即“通路、通电、供水、排水、通讯”";
        protected string ltDes = "六通，即“通路、通电、通讯、通燃气、供水、排水”";
        protected string qtDes = "七通，即“通路、通电、通讯、通燃气、供水、排雨水、排污水”";

        /// <summary>
        /// Maps each district or town name to its .doc template under /home/tdbg/docm/.
        /// </summary>
        protected List<ModuleFile> moduleFiles = new List<ModuleFile> {
            new ModuleFile("枫桥街道","/home/tdbg/docm/jzdjFQJD.doc"),
            new ModuleFile("浒墅关经济技术开发区","/home/tdbg/docm/jzdjXSGJJKFQ.doc"),
            new ModuleFile("浒墅关镇","/home/tdbg/docm/jzdjXSGZ.doc"),
            new ModuleFile("通安镇","/home/tdbg/docm/jzdjTAZ.doc"),
            new ModuleFile("狮山街道","/home/tdbg/docm/jzdjSSJD.doc"),
            new ModuleFile("越溪街道","/home/tdbg/docm/jzdjYXJD.doc"),
            new ModuleFile("城南街道","/home/tdbg/docm/jzdjCNJD.doc"),
            new ModuleFile("望亭镇","/home/tdbg/docm/jzdjWTZ.doc"),
            new ModuleFile("胥口镇","/home/tdbg/docm/jzdjXKZ.doc"),
            new ModuleFile("光福镇","/home/tdbg/docm/jzdjGFZ.doc"),
            new ModuleFile("郭巷街道","/home/tdbg/docm/jzdjGXJD.doc"),
            new ModuleFile("甪直镇","/home/tdbg/docm/jzdjLZZ.doc"),
            new ModuleFile("木渎镇","/home/tdbg/docm/jzdjMDZ.doc"),
            new ModuleFile("临湖镇","/home/tdbg/docm/jzdjLHZ.doc"),
            new ModuleFile("北桥街道","/home/tdbg/docm/jzdjBQJD.doc"),
            new ModuleFile("黄埭镇","/home/tdbg/docm/jzdjHDZ.doc"),
            new ModuleFile("渭塘镇","/home/tdbg/docm/jzdjWeriTZ.doc"),
            new ModuleFile("元和街道","/home/tdbg/docm/jzdjYHJD.doc"),
            new ModuleFile("黄桥街道","/home/tdbg/docm/jzdjHQJD.doc"),
            new ModuleFile("苏相合作区","/home/tdbg/docm/jzdjSXHZQ.doc"),
            new ModuleFile("阳澄湖镇","/home/tdbg/docm/jzdjYCHZ.doc"),
            new ModuleFile("太平街道","/home/tdbg/docm/jzdjTPJD.doc"),
            new ModuleFile("经济开发区","/home/tdbg/docm/jzdjJJKFQ.doc"),
        };

        /// <summary>
        /// Base directories for files and project images, plus a general template path.
        /// </summary>
        protected string picPathA = "/home/tdbg/files/";
        protected string picPathProj = "/home/tdbg/proj/";
        protected string modulePath = "/home/tdbg/docm/jzdj.doc";

        public Land_MaterialController(CoreDbContext context)
        {
            _context = context;
        }

        [HttpGet]
            public async Task<ActionResult<IEnumerable<Land_Material>>> Getland_material()
          {
              // A null entity set yields 404 rather than an exception.
              if (_context.land_material == null)
              {
                  return NotFound();
              }
            // Loads every row with no filter or paging.
            return await _context.land_material.ToListAsync();
          }

        [HttpGet("{id}")]
        public async Task<ActionResult<Land_Material>> GetLand_Material(int id)
        {
          if (_context.land_material == null)
          {
              return NotFound();
          }
            // FindAsync matches by primary key and returns an already tracked entity without
            // querying if one is present.
            var land_Material = await _context.land_material.FindAsync(id);

            if (land_Material == null)
            {
                return NotFound();
            }

            return land_Material;
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutLand_Material(int id, Land_Material land_Material)
        {
            // The route id must equal the body id; otherwise the request is rejected before the
            // database is touched.
            if (id != land_Material.id)
            {
                return BadRequest();
            }
            // Marking the detached entity Modified makes SaveChanges update all its columns
            // without first loading the row.
            _context.Entry(land_Material).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure on a row that no longer exists becomes 404; any other
                // concurrency failure is rethrown.
                if (!Land_MaterialExists(id))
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
        public async Task<ActionResult<Land_Material>> PostLand_Material(Land_Material land_Material)
        {
          if (_context.land_material == null)
          {
              return Problem("Entity set 'CoreDbContext.land_material'  is null.");
          }
            _context.land_material.Add(land_Material);
            await _context.SaveChangesAsync();

            // Returns 201 with a Location header built from GetLand_Material and the id the entity
            // holds after saving.
            return CreatedAtAction("GetLand_Material", new { id = land_Material.id }, land_Material);
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteLand_Material(int id)
        {
            if (_context.land_material == null)
            {
                return NotFound();
            }
            // The row is fetched first because Remove needs an entity instance, so an unknown id
            // returns 404 before anything is deleted.
            var land_Material = await _context.land_material.FindAsync(id);
            if (land_Material == null)
            {
                return NotFound();
            }

            _context.land_material.Remove(land_Material);
            await _context.SaveChangesAsync();

            return NoContent();
        }
    }
}
