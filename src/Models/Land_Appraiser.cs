/*
 * Entity row of a name and number. ApiFixture puts the first two seeded ids into every project's
 * gjs1 and gjs2.
 */
using System.ComponentModel.DataAnnotations;

namespace CreateLandReport.Models
{
    public class Land_Appraiser
    {
        [Key]
        public int id { get; set; }
        public string name { get; set; }
        public string number { get; set; }
    }
}
