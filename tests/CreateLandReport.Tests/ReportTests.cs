/*
 * Tests of the report endpoints and of the capital amount writer. The report theory copies the
 * template and pictures into the folders the service reads, calls Caculate, and passes its JSON
 * reply to CreateFile. It then opens the written .doc with NPOI and checks the filled texts, the
 * grade table, that no #…# placeholder is left and that two pictures were added. A request naming
 * an unknown case must come back as a message. ConvertSum is checked directly on amounts that
 * cover zero groups, inner zeros, cents and zero.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using CreateLandReport.MyClass;
using NPOI.XWPF.UserModel;
using Xunit;

namespace CreateLandReport.Tests
{
    /// <summary>
    /// Land_Material/CreateFile with the result of a Caculate run: the shipped template is put in
    /// place for 枫桥街道 (/home/tdbg/docm/jzdjFQJD.doc) beside the parcel's and the project's
    /// pictures, and the written report is opened and read.
    /// </summary>
    [Collection("api")]
    public class ReportTests
    {
        private readonly ApiFixture api;

        public ReportTests(ApiFixture api)
        {
            this.api = api;
        }

        private async Task<JsonObject> CreateFile(JsonObject request, JsonNode? resultClass)
        {
            // Builds the Item body CreateFile binds: the street name that picks the template, the
            // valuation request and Caculate's result.
            var item = new JsonObject { ["streetName"] = "枫桥街道", ["itemDetails"] = request, ["resultClass"] = resultClass };
            var response = await api.Client.PostAsJsonAsync("api/Land_Material/CreateFile", item);
            return JsonNode.Parse(await response.Content.ReadAsStringAsync())!.AsObject();
        }

        [Theory]
        [InlineData(0, "高新区", "商服用地基准地价内涵，五通一平，容积率1")]
        [InlineData(2, "相城区", "相城区商服用地基准地价内涵，六通一平，容积率2.2")]
        public async Task CreateFileFillsTheTemplate(int material, string region, string benchmark)
        {
            // Each project serves one theory case only. PathExist must be false at the start, and
            // a second run on the same project would find its path already set.
            int project = material == 0 ? api.ProjectGx : api.ProjectXc;
            string bdcdyh = (string)api.Seed["Land_Material"]![material]!["bdcdyh"]!;
            string data = Path.Combine(AppContext.BaseDirectory, "Data");
            Directory.CreateDirectory("/home/tdbg/docm");
            File.Copy(Path.Combine(data, "jzdj.doc"), "/home/tdbg/docm/jzdjFQJD.doc", true);
            foreach (string folder in new[] { $"/home/tdbg/files/{bdcdyh}", $"/home/tdbg/proj/{project}" })
            {
                Directory.CreateDirectory(folder);
                File.Copy(Path.Combine(data, "etc.png"), Path.Combine(folder, "etc.png"), true);
            }
            // Before CreateFile runs, the project's p_path is still the empty one ApiFixture
            // posted.
            Assert.False(await api.Client.GetFromJsonAsync<bool>($"api/Land_Project/PathExist/{project}"));

            var request = api.Request(api.Ids["Land_Material"][material], project);
            var response = await api.Client.PostAsJsonAsync("api/Land_Material/Caculate", request);
            // Caculate's reply is passed on unparsed into ResultClass, exactly as the client would
            // send it.
            var result = await CreateFile(request, JsonNode.Parse(await response.Content.ReadAsStringAsync()));

            string path = (string)result["result"]!;
            // The report is named after the parcel's bdcdyh inside the project's own folder.
            Assert.Equal($"/home/tdbg/proj/{project}/{bdcdyh}.doc", path);
            Assert.True(await api.Client.GetFromJsonAsync<bool>($"api/Land_Project/PathExist/{project}"));
            XWPFDocument report;
            using (var stream = File.OpenRead(path))
            {
                report = new XWPFDocument(stream);
            }
            // Gathers the body's paragraphs and those directly inside its tables' cells.
            var paragraphs = report.Paragraphs.Concat(report.Tables.SelectMany(t => t.Rows)
                .SelectMany(r => r.GetTableCells()).SelectMany(c => c.Paragraphs)).ToList();
            var texts = paragraphs.Select(p => p.Text).ToList();

            Assert.Contains($"估价对象：枫桥街道金山路18号，位于{region}。", texts);
            // The sentence key holding #region# is replaced before #region# itself.
            Assert.Contains("通燃气条件：——", texts);
            // "#bj" and "Price#" stand in two runs of the template.
            Assert.Contains("市场比较法单价538元/平方米；基准地价系数修正法单价608元/平方米。", texts);
            // (608 + 538) / 2 = 573 per m², 10000 m²: 573 万元, in words over three runs.
            Assert.Contains("单位地价573.00元/平方米，总地价573万元，大写人民币伍佰柒拾叁万元整。", texts);
            // 相城区 reads its own 商服 benchmark row; 高新区 reads the shared 市区 one.
            Assert.Contains($"商服用地基准地价：{benchmark}。", texts);
            // Percents are written with two decimals.
            Assert.Contains("因素修正幅度：用地类型1.00%，地形地势0.50%。", texts);
            // Case A's price is a whole number and appears as 486, with no .00, while B and C keep
            // two decimals.
            Assert.Contains("可比实例A：案例甲公司，比准价格486元/平方米；可比实例B：案例乙公司，比准价格517.45元/平方米；可比实例C：案例丙公司，比准价格611.91元/平方米。", texts);
            // The grade table: #tra3# is the 一般 row whose street type is the parcel's.
            Assert.Equal(new[] { "道路通达度", "主干道为主、道路通达度优", "主干道与次干道并重、道路通达度较优", "次干道为主、道路通达度一般", "次干道与支路并重、道路通达度较劣", "支路为主、道路通达度劣" },
                report.Tables[0].Rows[1].GetTableCells().Select(c => c.GetText()));
            // A grade value with two decimals, here -2.00, in the third row's sixth cell.
            Assert.Equal("-2.00", report.Tables[0].Rows[2].GetCell(5).GetText());
            // Any #…# text left means a key that no dictionary entry or picture matched.
            Assert.DoesNotContain(texts, t => System.Text.RegularExpressions.Regex.IsMatch(t, "#[^#]+#"));
            // Two pictures, matching the two etc.png copies: one beside the parcel and one in the
            // project folder.
            Assert.Equal(2, paragraphs.SelectMany(p => p.Runs).Sum(r => r.GetEmbeddedPictures().Count));
        }

        [Fact]
        public async Task CreateFileAnswersAnUnknownCaseWithAMessage()
        {
            var request = api.Request(api.Ids["Land_Material"][0], api.ProjectGx);
            // 999999 is not a seeded case id, so CreateFile stops at its case check. An empty
            // resultClass is therefore enough here.
            request["aid"] = 999999;
            Assert.Equal("案例A未找到!", (string)(await CreateFile(request, new JsonObject()))["result"]!);
        }

        /// <summary>
        /// Example "100100": the digit 1 at position 5 gives 壹拾. At position 4 the group "10" is
        /// not all zeros, so 万 follows. The zeros then set the flag, and 1 at position 2 gives 零壹佰,
        /// which yields 壹拾万零壹佰元整.
        /// </summary>
        [Theory]
        [InlineData("6255100", "陆佰贰拾伍万伍仟壹佰元整")]
        [InlineData("100000000", "壹亿元整")]
        [InlineData("100100", "壹拾万零壹佰元整")]
        [InlineData("100000001", "壹亿零壹元整")]
        [InlineData("1234.56", "壹仟贰佰叁拾肆元伍角陆分")]
        [InlineData("5730000.000000001", "伍佰柒拾叁万元整")]
        [InlineData("10.05", "壹拾元零伍分")]
        [InlineData("0.5", "伍角")]
        [InlineData("0", "零元整")]
        public void ConvertSumWritesTheCapitalAmount(string amount, string words)
        {
            // "0.5" keeps an empty integer part and a nonzero 角, so no 元 is written and only 伍角
            // remains. "0" has neither, so it gets 零元整.
            Assert.Equal(words, new NumConvertClass().ConvertSum(amount));
        }
    }
}
