using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace CreateLandReport.Tests
{
    /// <summary>
    /// Land_Material/Caculate and CaculateYears on the seed data. The expectations are worked out
    /// by hand from the controller's formulas; the comments give the steps.
    /// </summary>
    [Collection("api")]
    public class ValuationTests
    {
        private readonly ApiFixture api;

        public ValuationTests(ApiFixture api)
        {
            this.api = api;
        }

        private async Task<JsonObject> Caculate(JsonObject request)
        {
            var response = await api.Client.PostAsJsonAsync("api/Land_Material/Caculate", request);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonNode.Parse(await response.Content.ReadAsStringAsync())!.AsObject();
        }

        [Fact]
        public async Task CaculateValuesParcelOfOtherDistrict()
        {
            var rc = await Caculate(api.Request(api.Ids["Land_Material"][0], api.ProjectGx));

            Assert.Equal("高新区", (string)rc["region"]!);
            // 2024-05-10 to 2054-05-10 is 10957 days: (10957 - 1) / 365.25 = 29.9959, rounded 30.
            Assert.Equal(30, (double)rc["mYearsCount"]!);
            // 1 - 1/1.05^30 = 0.768623; case A: lr_rate 0.06 of 2023 Q3, 50 years: 1 - 1/1.06^50 = 0.945712.
            Assert.Equal(0.7686, (double)rc["mLastYears"]!);
            Assert.Equal(0.9457, (double)rc["aLastYears"]!);
            // Road access: parcel grade 1, case A grade 3, ra_regex 0.02: 100 + (1 - 3) * 2 = 96.
            Assert.Equal(96, (double)rc["aRaRegex"]!);
            // Port, from the gs_ccoblp bands (0,3] (3,5] (5,8] (8,10] (10,∞) km: parcel 6 km is
            // band 2, case A 2 km band 0: 100 + 0.01 * (0 - 2) * 100 = 98.
            Assert.Equal(98, (double)rc["aPortRegex"]!);
            // Case C's area text "面积过大,对土地利用影响严重" has an ASCII comma: "过大" is in the
            // worst phrase, grade 0 against the parcel's 3: 100 + (0 - 3) * 1 = 97.
            Assert.Equal(97, (double)rc["cMjRegex"]!);
            // A: 102/100 * 0.7686/0.9457 (0.812731) * 100/96 (1.041667) * 100/102 (0.980392)
            //    * 100/98.5 (1.015228) * 100/102 * 100/101 (0.990099) * 100/102 * 100/102 * 100/99 (1.010101)
            Assert.Equal(0.809994, (double)rc["totalRegexA"]!, 6);
            // 600 * 0.809994 = 486.00, 580 * 0.892148 = 517.45, 620 * 0.986950 = 611.91; mean 538.45.
            Assert.Equal(538, (double)rc["bjPrice"]!);
            // Weights add to 0.08; k2 = 0.768623 / (1 - 1/1.05^50) = 0.842053; k3 = 102 / 90 (2021 Q1);
            // infrastructure 五通: 30 + 20 + 15 + 15 + 10 + 8 - 5 = 93.
            // 500 * 1.08 * 0.842053 * 1.133333 + 93 = 608.34.
            Assert.Equal("8", (string)rc["regesJZDXE"]!);
            Assert.Equal(93, (int)rc["infraPrice"]!);
            Assert.Equal(608.34, (double)rc["zsPrice2"]!);
            Assert.Equal(608, (double)rc["zsPrice"]!);
            // Cost: 58125 + 32812 + 1750 + 1000 + 4375 + 2625 + 17500 = 118187 / 666.6667 = 177;
            // interest (98 + 177 - 8) * 0.0435 + 10 * (1.0435^0.5 - 1) = 11.83; profit 275 * 0.12 = 33;
            // tax (98 + 177 + 11.83 + 33) * 0.05 = 15.9915;
            // (177 + 98 + 11.83 + 33 + 15.9915) * (0.7686 / 0.9457 = 0.8127) * 1.04 = 283.84.
            Assert.Equal(284, (int)rc["cbPrice"]!);
        }

        [Fact]
        public async Task CaculateYearsCountsFromTheLatestValuationDate()
        {
            // The parcel's projects are valued at 2020-01-01 and 2024-05-10; the later one counts:
            // 10957 days to 2054-05-10 / 365.25 = 29.9986, rounded 30.
            var response = await api.Client.PostAsync($"api/Land_Material/CaculateYears?id={api.Ids["Land_Material"][0]}", null);
            var years = JsonNode.Parse(await response.Content.ReadAsStringAsync())!;
            Assert.Equal(30, (double)years["data"]!);
        }

        /// <summary>吴中区 leaves the port unscored; 相城区 grades it by the xc_ccoblp bands.</summary>
        [Theory]
        [InlineData(1, "吴中区", 0)]
        // xc bands (0,5] (5,8] (8,10] (10,15] (15,∞): parcel 6 km band 1, case A 2 km band 0: 99.
        [InlineData(2, "相城区", 99)]
        public async Task CaculateFollowsTheRegionBranch(int material, string region, double aPortRegex)
        {
            int project = material == 1 ? api.ProjectWz : api.ProjectXc;
            var rc = await Caculate(api.Request(api.Ids["Land_Material"][material], project));

            Assert.Equal(region, (string)rc["region"]!);
            Assert.Equal(aPortRegex, (double)rc["aPortRegex"]!);
            Assert.Equal(538, (double)rc["bjPrice"]!);
            Assert.Equal(284, (int)rc["cbPrice"]!);
        }

        /// <summary>
        /// A case area text that is none of the five phrases is graded by its first part: 0 when
        /// that part is in the worst phrase, else 1.
        /// </summary>
        [Theory]
        [InlineData("面积过大，影响严重", 97)]
        [InlineData("面积偏大,对土地利用有一定影响", 98)]
        public async Task CaculateGradesOtherAreaTextsByTheirFirstPart(string areaDes, double cMjRegex)
        {
            var caseC = api.Seed["Land_Case"]![2]!.DeepClone().AsObject();
            caseC["area_des"] = areaDes;
            var request = api.Request(api.Ids["Land_Material"][0], api.ProjectGx);
            request["cid"] = (int)api.Post("Land_Case", caseC)["id"]!;

            Assert.Equal(cMjRegex, (double)(await Caculate(request))["cMjRegex"]!);
        }

        [Fact]
        public async Task CaculateTakesDecimalSharesThatAddToOne()
        {
            var request = api.Request(api.Ids["Land_Material"][0], api.ProjectGx);
            // 0.6 + 0.1 + 0.1 + 0.1 + 0.1 is 0.9999999999999999 in doubles.
            request["gdzb"] = 0.6;
            foreach (string share in new[] { "ydzb", "qtnyzb", "jzzbzb", "wlyzb" })
            {
                request[share] = 0.1;
            }
            // Cost: 57000 + 30000 + 1600 + 1000 + 4000 + 2400 + 16000 = 112000 / 666.6667 = 168;
            // interest 258 * 0.0435 + 0.2152 = 11.44; profit 266 * 0.12 = 31.92; tax 15.468;
            // (168 + 98 + 11.44 + 31.92 + 15.468) * 0.8127 * 1.04 = 274.55.
            Assert.Equal(275, (int)(await Caculate(request))["cbPrice"]!);
        }

        [Fact]
        public async Task CaculateKeepsAProfitWithOneDecimalEndingInFive()
        {
            var costs = api.Seed["Cbbj_Database"]![0]!.DeepClone().AsObject();
            costs["region_level"] = "三级";
            costs["tzlr_percent"] = 0.1;
            api.Post("Cbbj_Database", costs);
            var request = api.Request(api.Ids["Land_Material"][0], api.ProjectGx);
            request["qpdj"] = "三级";
            request["cbgbtj_regex"] = 0.19;
            // Profit 275 * 0.1 = 27.5; tax (275 + 11.83 + 27.5) * 0.05 = 15.7165;
            // (275 + 11.83 + 27.5 + 15.7165) * 0.8127 * 1.0419 = 279.47 (27.6 would give 279.56).
            Assert.Equal(279, (int)(await Caculate(request))["cbPrice"]!);
        }

        /// <summary>The code's own checks come back as a JSON message.</summary>
        [Theory]
        [InlineData("cid", "999999", null, "案例C未找到!")]
        [InlineData(null, null, "ra_des", "素材道路通达度描述为空")]
        [InlineData("gdzb", "0.4", null, "成本逼近法中耕地等占比相加小于100%")]
        [InlineData("gdzb", "0.6", null, "成本逼近法中耕地等占比相加大于100%")]
        public async Task CaculateAnswersItsChecksWithAMessage(string? requestField, string? value, string? emptyMaterialField, string message)
        {
            int material = api.Ids["Land_Material"][0];
            if (emptyMaterialField != null)
            {
                var row = api.Seed["Land_Material"]![0]!.DeepClone().AsObject();
                row[emptyMaterialField] = "";
                material = (int)api.Post("Land_Material", row)["id"]!;
            }
            var request = api.Request(material, api.ProjectGx);
            if (requestField != null)
            {
                request[requestField] = JsonNode.Parse(value!);
            }

            Assert.Equal(message, (string)(await Caculate(request))["message"]!);
        }
    }
}
