/*
 * CRUD tests over HTTP for each table controller, plus the numbering and PathExist rules of
 * Land_Project. Each TableCrud case copies the first seed row, or builds a fresh project body,
 * without its id. It posts the row, finds it in the list, compares a GET with the POST reply and
 * changes one field through PUT. It then checks that a mismatched route id is refused and that
 * every call on the deleted id gives 404.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace CreateLandReport.Tests
{
    [Collection("api")]
    public class TableApiTests
    {
        private readonly ApiFixture api;

        public TableApiTests(ApiFixture api)
        {
            this.api = api;
        }

        /// <summary>
        /// Post, list, get, change and delete one row of a table over HTTP; a PUT whose route id
        /// differs from the body's gives 400, an unknown id 404.
        /// </summary>
        [Theory]
        [InlineData("Appraiser", "Getappraisers", "name")]
        [InlineData("Cbbj_Database", "Getcbbj_database", "region_level")]
        [InlineData("Coblps", "GetCoblp", "usetype")]
        [InlineData("Gs_Ccoblp", "Getgs_ccoblp", "ra_desa")]
        [InlineData("Guidance_Document", "Getguidance_document", "announcement")]
        [InlineData("Industry_Priceindex", "Getindustry_priceindex", "quarter")]
        [InlineData("Land_Case", "Getland_case", "qlr")]
        [InlineData("Land_Material", "Getland_material", "zl")]
        [InlineData("Land_Project", "Getland_project", "report_code")]
        [InlineData("Rr_Price", "GetRr_Price", "region_name")]
        [InlineData("Wz_Ccoblp", "Getwz_ccoblp?level=9", "ra_desa")]
        [InlineData("Xc_Ccoblp", "Getxc_ccoblp?level=9", "ra_desa")]
        public async Task TableCrud(string controller, string list, string field)
        {
            // Only Coblps has a different name in its action routes, as in PostCoblp.
            string one = ApiFixture.One(controller);
            // Land_Project replies carry projectid, not id.
            string key = controller == "Land_Project" ? "projectid" : "id";
            JsonObject row = controller == "Land_Project"
                ? api.Project(api.Ids["Land_Material"][0], "2024-05-10")
                : api.Seed[controller]![0]!.DeepClone().AsObject();
            // Without an id the server assigns a new one, so the copy cannot clash with the seeded
            // row.
            row.Remove("id");
            if (row.ContainsKey("use_levela"))
            {
                // Puts the new row under level 9, so the ?level=9 lists of Wz_Ccoblp and Xc_Ccoblp
                // must include it.
                row["use_levela"] = 9;
            }
            JsonObject created = api.Post(controller, row);
            int id = (int)created[key]!;

            var rows = JsonNode.Parse(await api.Client.GetStringAsync($"api/{controller}/{list}"))!.AsArray();
            Assert.Contains(rows, r => (int)r![key]! == id);
            if (list.Contains("?level="))
            {
                // Checks that the level filter admits no row of another level.
                Assert.All(rows, r => Assert.Equal(9, (int)r!["use_levela"]!));
            }
            var got = JsonNode.Parse(await api.Client.GetStringAsync($"api/{controller}/Get{one}/{id}"))!.AsObject();
            // The GET must match the POST reply field for field in the same JSON form.
            Assert.Equal(created.ToJsonString(), got.ToJsonString());

            // Number fields become 4 and text fields become 改后. The chosen field must be non-null
            // in the row, or GetValueKind on the null-forgiven value throws.
            JsonNode changed = row[field]!.GetValueKind() == System.Text.Json.JsonValueKind.Number ? JsonValue.Create(4) : JsonValue.Create("改后");
            created[field] = changed.DeepClone();
            var put = await api.Client.PutAsJsonAsync($"api/{controller}/Put{one}/{id}", created);
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            got = JsonNode.Parse(await api.Client.GetStringAsync($"api/{controller}/Get{one}/{id}"))!.AsObject();
            Assert.Equal(changed.ToJsonString(), got[field]!.ToJsonString());

            // id + 1 differs from the body's id, so the PUT is refused with 400 without reaching
            // any row.
            Assert.Equal(HttpStatusCode.BadRequest, (await api.Client.PutAsJsonAsync($"api/{controller}/Put{one}/{id + 1}", created)).StatusCode);
            // 204 on the first DELETE; after it GET, DELETE and PUT on the same id all give 404.
            Assert.Equal(HttpStatusCode.NoContent, (await api.Client.DeleteAsync($"api/{controller}/Delete{one}/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await api.Client.GetAsync($"api/{controller}/Get{one}/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await api.Client.DeleteAsync($"api/{controller}/Delete{one}/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await api.Client.PutAsJsonAsync($"api/{controller}/Put{one}/{id}", created)).StatusCode);
        }

        [Fact]
        public async Task ProjectPostGivesNextIdAndPathExistTellsWhetherPathIsSet()
        {
            // Reads the current highest projectid before posting. Tests in the collection run one
            // at a time, so no other post can come in between.
            var projects = JsonNode.Parse(await api.Client.GetStringAsync("api/Land_Project/Getland_project"))!.AsArray();
            int last = projects.Max(p => (int)p!["projectid"]!);
            JsonObject created = api.Post("Land_Project", api.Project(api.Ids["Land_Material"][0], "2024-05-10"));
            int id = (int)created["projectid"]!;
            // The new project takes exactly the next number after the highest existing one.
            Assert.Equal(last + 1, id);

            Assert.False(await api.Client.GetFromJsonAsync<bool>($"api/Land_Project/PathExist/{id}"));
            // Any non-empty p_path makes PathExist true; the file itself is not created here.
            created["p_path"] = "/home/tdbg/proj/1/a.doc";
            await api.Client.PutAsJsonAsync($"api/Land_Project/PutLand_Project/{id}", created);
            Assert.True(await api.Client.GetFromJsonAsync<bool>($"api/Land_Project/PathExist/{id}"));
            // An id with no project gives 404 rather than false.
            Assert.Equal(HttpStatusCode.NotFound, (await api.Client.GetAsync($"api/Land_Project/PathExist/{id + 100}")).StatusCode);
            // Removes the project so later reads of the list are not affected by it.
            await api.Client.DeleteAsync($"api/Land_Project/DeleteLand_Project/{id}");
        }
    }
}
