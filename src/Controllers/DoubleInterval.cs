/*
 * Holds a numeric range type that excludes its start and includes its end, and a simple pairing of
 * a street name with a module path.
 */
namespace CreateLandReport.Controllers
{
    public struct DoubleInterval
    {
        public double Start;
        public double End;

        public bool Contains(double value)
        {
            // With Start 0 and End 5, the value 0 fails and 5 passes.
            return value > Start && value <= End;
        }
    }


    public class ModuleFile
    {
        public string StreetName { get; set; }
        public string ModulePath { get; set; }
        public ModuleFile(string streetName,string modulePath)
        {
            StreetName = streetName;
            ModulePath = modulePath;
        }
    }
}
