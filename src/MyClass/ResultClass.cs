/*
 * Plain holder of Caculate's figures as JSON. ReportTests parses Caculate's reply and posts it
 * unchanged as CreateFile's resultClass, so a renamed or retyped property changes what both ends
 * exchange. Properties come in groups of four, one per prefix m, a, b, c, except the combined
 * coefficients and the method prices.
 */
namespace CreateLandReport.MyClass
{
    /// <summary>
    /// Result of Land_Material/Caculate; CreateFile receives it back inside Item.
    /// </summary>
    public class ResultClass
    {
        /// <summary>
        /// Nullable, so a reply without a region still binds.
        /// </summary>
        public string? region { get; set; }
        // 剩余年期、价格指数、年期修正系数
        public double mYearsCount { get; set; }
        public double mPriceIndex { get; set; }
        public double aPriceIndex { get; set; }
        public double bPriceIndex { get; set; }
        public double cPriceIndex { get; set; }
        public double mLastYears { get; set; }
        public double aLastYears { get; set; }
        public double bLastYears { get; set; }
        public double cLastYears { get; set; }
        // 各因素修正分值：素材 m，案例 a、b、c
        public double mRaRegex { get; set; }
        public double aRaRegex { get; set; }
        public double bRaRegex { get; set; }
        public double cRaRegex { get; set; }
        public double mFsRegex { get; set; }
        public double aFsRegex { get; set; }
        public double bFsRegex { get; set; }
        public double cFsRegex { get; set; }
        public double mHighwayRegex { get; set; }
        public double aHighwayRegex { get; set; }
        public double bHighwayRegex { get; set; }
        public double cHighwayRegex { get; set; }
        public double mPortRegex { get; set; }
        public double aPortRegex { get; set; }
        public double bPortRegex { get; set; }
        public double cPortRegex { get; set; }
        public double mIcdRegex { get; set; }
        public double aIcdRegex { get; set; }
        public double bIcdRegex { get; set; }
        public double cIcdRegex { get; set; }
        public double mMjRegex { get; set; }
        public double aMjRegex { get; set; }
        public double bMjRegex { get; set; }
        public double cMjRegex { get; set; }
        public double mShapeRegex { get; set; }
        public double aShapeRegex { get; set; }
        public double bShapeRegex { get; set; }
        public double cShapeRegex { get; set; }
        public double mSrRegex { get; set; }
        public double aSrRegex { get; set; }
        public double bSrRegex { get; set; }
        public double cSrRegex { get; set; }
        public double mSrcRegex { get; set; }
        public double aSrcRegex { get; set; }
        public double bSrcRegex { get; set; }
        public double cSrcRegex { get; set; }
        // 综合修正系数
        public double totalRegexA { get; set; }
        public double totalRegexB { get; set; }
        public double totalRegexC { get; set; }
        // 市场比较法
        public double bjPrice { get; set; }
        // 基准地价系数修正法
        public string? regesJZDXE { get; set; }
        /// <summary>
        /// infraPrice and cbPrice are int, unlike the double prices beside them, so they carry
        /// whole numbers only.
        /// </summary>
        public int infraPrice { get; set; }
        public double k2Regex { get; set; }
        public double k3Regex { get; set; }
        public double zsPrice { get; set; }
        public double zsPrice2 { get; set; }
        // 成本逼近法
        public int cbPrice { get; set; }
    }
}
