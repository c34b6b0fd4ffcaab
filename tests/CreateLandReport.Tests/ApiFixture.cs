/*
 * Test fixture that starts the web app against a test database and fills it over HTTP. It drops
 * and recreates the database, posts each seed table row by row, records the returned ids, and then
 * posts four projects. The tests reach shared state through this fixture: Ids gives the database
 * ids of seed rows by table name and index, and Project and Request build JSON bodies that refer
 * to those ids.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using CreateLandReport.Context;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CreateLandReport.Tests
{
    /// <summary>
    /// Starts the real Program on its own database, landreport_test, empties it and posts the
    /// seed data of Data/seed.json through the table controllers.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        public WebApplicationFactory<Program> Factory { get; }
        public HttpClient Client { get; }
        public JsonObject Seed { get; }
        /// <summary>
        /// Table name to the ids the server gave, in the seed's row order.
        /// </summary>
        public Dictionary<string, List<int>> Ids { get; } = new();
        // Projects: 高新区 at 2024-05-10 and an older one of the same parcel, 吴中区, 相城区.
        public int ProjectGx, ProjectGxOld, ProjectWz, ProjectXc;

        public ApiFixture()
        {
            // The double underscore maps to the configuration key ConnectionStrings:Default. It
            // must be set before the factory builds the host, or the app reads its usual database.
            Environment.SetEnvironmentVariable("ConnectionStrings__Default",
                "Host=localhost;Database=landreport_test;Username=postgres;Password=postgres");
            Factory = new WebApplicationFactory<Program>();
            Client = Factory.CreateClient();
            using (var scope = Factory.Services.CreateScope())
            {
                var db = scope.ServiceProvider.GetRequiredService<CoreDbContext>();
                // Dropping and recreating the schema at each fixture start leaves only the seed
                // rows posted below.
                db.Database.EnsureDeleted();
                db.Database.EnsureCreated();
            }

            Seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "seed.json")))!.AsObject();
            // The "request" entry is not a table; Request copies it for each valuation call.
            foreach (var table in Seed.Where(t => t.Key != "request"))
            {
                // Each id is read from the "id" of the 201 reply. Land_Project is keyed by
                // projectid, which is why projects are posted separately through PostProject.
                Ids[table.Key] = table.Value!.AsArray()
                    .Select(row => (int)Post(table.Key, row!.DeepClone().AsObject())["id"]!).ToList();
            }
            // Indexes 0, 1 and 2 need at least three Land_Material rows in the seed.
            var materials = Ids["Land_Material"];
            ProjectGx = PostProject(materials[0], "2024-05-10");
            ProjectGxOld = PostProject(materials[0], "2020-01-01");
            ProjectWz = PostProject(materials[1], "2024-05-10");
            ProjectXc = PostProject(materials[2], "2024-05-10");
        }

        /// <summary>The one-row name in the controller's action names: api/Coblps/PostCoblp.</summary>
        public static string One(string controller) => controller == "Coblps" ? "Coblp" : controller;

        public JsonObject Post(string controller, JsonObject row)
        {
            // Blocks on .Result because it is also called from the constructor, which cannot
            // await.
            var response = Client.PostAsJsonAsync($"api/{controller}/Post{One(controller)}", row).Result;
            Assert.Equal(System.Net.HttpStatusCode.Created, response.StatusCode);
            return JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!.AsObject();
        }

        /// <summary>
        /// p_path is empty, so PathExist reports false for a new project. The Appraiser seed needs
        /// at least two rows.
        /// </summary>
        public JsonObject Project(int material, string valueDate) => new()
        {
            ["value_date"] = valueDate, ["date_out"] = "2024-06-01", ["mid"] = material,
            ["gjs1"] = Ids["Appraiser"][0], ["gjs2"] = Ids["Appraiser"][1],
            ["report_code"] = "苏估(2024)第18号", ["tec_code"] = "JS-2024-18", ["p_path"] = "",
        };

        private int PostProject(int material, string valueDate) => (int)Post("Land_Project", Project(material, valueDate))["projectid"]!;

        /// <summary>The seed's valuation request for a parcel, the cases A, B, C and a project.</summary>
        public JsonObject Request(int material, int project)
        {
            // A deep copy, so setting the ids below leaves Seed unchanged for later calls.
            var request = Seed["request"]!.DeepClone().AsObject();
            request["mid"] = material;
            request["aid"] = Ids["Land_Case"][0];
            request["bid"] = Ids["Land_Case"][1];
            request["cid"] = Ids["Land_Case"][2];
            request["pid"] = project;
            return request;
        }

        public void Dispose()
        {
            Client.Dispose();
            Factory.Dispose();
        }
    }

    /// <summary>
    /// Every class in the "api" collection shares one ApiFixture, and xUnit runs those classes one
    /// after another, not in parallel.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }
}
