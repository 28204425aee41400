// One short run of the three libraries as a caller joins them: a licence summary, the
// measurement store and the spreadsheet export.
// Run: dotnet run --project example/GARLEZO.CALMERIX.SAD_RTM.Example -- <output folder>
using GARLEZO.CALMERIX.SAD_RTM.Common;
using GARLEZO.CALMERIX.SAD_RTM.DB;
using GARLEZO.CALMERIX.SAD_RTM.DB.SQLite;
using GARLEZO.CALMERIX.SAD_RTM.Export;
using GARLEZO.CALMERIX.SAD_RTM.License;
using GARLEZO.CALMERIX.SAD_RTM.Model;
using System;
using System.Collections.Generic;
using System.IO;

// Exactly one argument is taken, the folder the two spreadsheets are written into; any other count
// prints the usage and exits with code 1.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example/GARLEZO.CALMERIX.SAD_RTM.Example -- <output folder>");
    return 1;
}

// A trial licence that runs thirty days from today; the next line prints its summary text.
var license = new LicenseHelper { Id = "STATION-01", AuthorModel = EAuthorModel.TryOut, EffectiveTime = DateTime.Today.AddDays(30) };
Console.WriteLine($"Licence: {license}");

// Whole seconds, as the store's time queries compare them.
DateTime now = DateTime.Now;
// Subtracting the sub-second remainder turns, for example, 12:00:05.734 into 12:00:05, so the
// bounds now and now+5 s passed to the queries below equal stored times exactly.
now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
// The id is built from the second-resolution timestamp, so runs started in different seconds write
// distinct products.
string productId = $"P{now:yyyyMMddHHmmss}";

// Every reading gets the same band of +1/−1 around its standard.
static SpDetectionValue Reading(double stand, double actual) => new() { Stand = stand, Actual = actual, TolUpper = 1, TolLow = -1 };

var product = new SpDetectionProduct_Mult { ProductId = productId, QRCode = "QR-" + productId };
// Two groups of two points give four records; group 1 is OK and group 2 is NG. DetTime is
// now+(2g+p−3) s, i.e. now, now+1, now+2 and now+3 for (1,1), (1,2), (2,1) and (2,2).
for (int g = 1; g <= 2; g++)
{
    var group = new SpDetectionGroup_Mult { Name = "G" + g };
    for (int p = 1; p <= 2; p++)
        group.SpDetectionPointList.Add(new SpDetectionPoint_Mult
        {
            Name = "P" + p,
            Color_L = Reading(50, 50 + 0.4 * p), Color_A = Reading(10, 10 - 0.3 * g), Color_B = Reading(-5, -5 + 1.2 * (g - 1)),
            Color_DE94 = Reading(0, 0.5 * p), Gloss = Reading(88, 87.5),
            IsOK = g == 1, ErrorMesg = g == 1 ? string.Empty : "b超差",
            DetTime = now.AddSeconds(2 * g + p - 3)
        });
    product.SpDetectionGroupList.Add(group);
}
// The single record has its own "-S" id and sits at now+5 s, the upper bound used by the time
// query below.
var single = new SpDetection_Single
{
    ProductId = productId + "-S", QRCode = "QR-" + productId + "-S",
    Color_L = Reading(50, 50.2), Color_A = Reading(10, 10.1), Color_B = Reading(-5, -5.1), Color_DE94 = Reading(0, 0.3), Gloss = Reading(88, 88.4),
    DetTime = now.AddSeconds(5)
};

SpDetModelDB_BLL bll = DBManager.Instance.DetModelDB_BLL;
Console.WriteLine($"Store: {DbHelperSQLite.G_FilePath}");
// The product is flattened into records and stored in one call; the line prints whether the store
// accepted them.
Console.WriteLine($"AddRange {productId}: {bll.AddRange(product.ToModel_DB())}");
Console.WriteLine($"Add {single.ProductId}: {bll.Add(single.ToModelDB())}");

static void Print(string title, List<SpDetection_Model_DB> records)
{
    Console.WriteLine($"{title}: {records.Count}");
    foreach (var m in records)
        Console.WriteLine($"  {m.ProductId} {m.DisplayName} {m.DetTime:HH:mm:ss} L {m.Color_L_Actual}/{m.Color_L_Stand} ΔE94 {m.Color_DE94_Actual} {(m.IsOK ? "OK" : "NG " + m.ErrorMesg)}");
}
// Only the four point records match this id, because the single one carries the "-S" suffix; these
// records are what both exports below write.
List<SpDetection_Model_DB> records = bll.GetModelListByProductId(productId);
Print("GetModelListByProductId", records);
// The range now to now+5 s covers all five DetTimes, now to now+3 for the points and now+5 for the
// single.
Print("GetModelListByTraysCreateTime", bll.GetModelListByTraysCreateTime(now, now.AddSeconds(5)));
Print("GetListByRecentProduction(3)", bll.GetListByRecentProduction(3));
Console.WriteLine($"GetModelProductionCount: {bll.GetModelProductionCount(productId, now, now.AddSeconds(5))}");
// The single record is deleted only after every query above has read it.
Console.WriteLine($"Delete {single.ProductId}: {bll.Delete(single.ProductId)}");

foreach (var model in new[] { EOutputToExcelModel.Stand, EOutputToExcelModel.IXMETIX })
{
    // One file per layout, named after the product and the enum value and resolved to a full path
    // for printing.
    string file = Path.GetFullPath(Path.Combine(args[0], $"{productId}_{model}.xlsx"));
    try
    {
        // The same four point records go into each layout under the same title.
        ExportHelper.GetExport_Excel(model).OutputToExcel(records, $"检测报告 {productId}", file);
    }
    catch (PlatformNotSupportedException)
    {
        // The COM release that follows the save; the file is written by then.
    }
    Console.WriteLine($"Exported {model}: {file}");
}
return 0;
