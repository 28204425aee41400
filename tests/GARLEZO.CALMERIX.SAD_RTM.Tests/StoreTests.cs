/*
 * Exercises the SQLite measurement store through DBManager's BLL, on a database under a temporary
 * root set before first access. The store is one shared database, so each test uses a fresh GUID
 * product id or times in its own year to keep other tests' rows out of its assertions. Round-trip
 * tests compare every stored reading field with the model. Others check inclusive time bounds,
 * recent-production order, deletion, the raw reader and transaction rollback.
 */
using GARLEZO.CALMERIX.SAD_RTM.DB;
using GARLEZO.CALMERIX.SAD_RTM.DB.SQLite;
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using GARLEZO.CALMERIX.SAD_RTM.Model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace GARLEZO.CALMERIX.SAD_RTM.Tests
{
    /// <summary>
    /// Points the store at a fresh temporary folder before anything touches DbHelperSQLite.
    /// </summary>
    public class StoreFixture
    {
        public StoreFixture()
        {
            // The trailing separator keeps the rule that the configuration root ends with a path
            // separator.
            string root = Path.Combine(Path.GetTempPath(), "SAD_RTM_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(root);
            // This must run before DbHelperSQLite is first touched; xUnit builds a collection
            // fixture once, before the collection's tests, which makes that order hold.
            CommonHelper.G_ConfigPathRoot = root;
        }
    }

    [CollectionDefinition("Store")]
    public class StoreCollection : ICollectionFixture<StoreFixture> { }

    /// <summary>
    /// The measurement store, as a caller reaches it through DBManager.
    /// </summary>
    [Collection("Store")]
    public class StoreTests
    {
        /// <summary>
        /// Every test reaches the same singleton BLL and therefore the same database.
        /// </summary>
        private readonly SpDetModelDB_BLL _bll = DBManager.Instance.DetModelDB_BLL;

        /// <summary>
        /// Actual is always stand+0.5, so each difference read back is 0.5. The enable flag lets a
        /// reading be stored as false, so Enable is checked both ways.
        /// </summary>
        private static SpDetectionValue Reading(double stand, bool enable = true)
            => new SpDetectionValue { Enable = enable, Stand = stand, Actual = stand + 0.5, TolUpper = stand + 1, TolLow = stand - 1 };

        private static SpDetection_Single Single(string productId, DateTime detTime) => new SpDetection_Single
        {
            ProductId = productId,
            QRCode = "QR-" + productId,
            Color_L = Reading(50),
            Color_A = Reading(10, false),
            Color_B = Reading(-5),
            Color_DE94 = Reading(1),
            Gloss = Reading(88),
            IsOK = false,
            ErrorMesg = "L超差",
            DetTime = detTime
        };

        /// <summary>
        /// Flattens five readings of five fields plus IsOK, ErrorMesg and DetTime into 28 values,
        /// in the same order as Stored, so one Assert.Equal compares a whole record.
        /// </summary>
        private static object[] Expected(SpDetection_Base d)
            => new[] { d.Color_L, d.Color_A, d.Color_B, d.Color_DE94, d.Gloss }
                .SelectMany(v => new object[] { v.Enable, v.Actual, v.Stand, v.TolUpper, v.TolLow })
                .Concat(new object[] { d.IsOK, d.ErrorMesg, d.DetTime }).ToArray();

        private static object[] Stored(SpDetection_Model_DB m) => new object[]
        {
            m.Color_L_Enable, m.Color_L_Actual, m.Color_L_Stand, m.Color_L_TolUpper, m.Color_L_TolLow,
            m.Color_A_Enable, m.Color_A_Actual, m.Color_A_Stand, m.Color_A_TolUpper, m.Color_A_TolLow,
            m.Color_B_Enable, m.Color_B_Actual, m.Color_B_Stand, m.Color_B_TolUpper, m.Color_B_TolLow,
            m.Color_DE94_Enable, m.Color_DE94_Actual, m.Color_DE94_Stand, m.Color_DE94_TolUpper, m.Color_DE94_TolLow,
            m.Color_Gloss_Enable, m.Color_Gloss_Actual, m.Color_Gloss_Stand, m.Color_Gloss_TolUpper, m.Color_Gloss_TolLow,
            m.IsOK, m.ErrorMesg, m.DetTime
        };

        /// <summary>
        /// The GUID keeps each test's product apart in the shared table.
        /// </summary>
        private static string NewId() => Guid.NewGuid().ToString("N");

        private void AddSingles(string productId, params DateTime[] detTimes)
        {
            // Every insert must report success before the test queries anything.
            foreach (var detTime in detTimes) Assert.True(_bll.Add(Single(productId, detTime).ToModelDB()));
        }

        [Fact]
        public void Product_AddRange_ReadsBackOneRowPerPoint()
        {
            var product = new SpDetectionProduct_Mult { ProductId = NewId(), QRCode = "QR-P" };
            var points = new List<SpDetectionPoint_Mult>();
            for (int g = 1; g <= 2; g++)
            {
                var group = new SpDetectionGroup_Mult { Name = "G" + g };
                for (int p = 1; p <= 2; p++)
                {
                    // k is 11, 12, 21 or 22, so every point has its own readings and its own
                    // second; DetTime then rises in insertion order.
                    int k = g * 10 + p;
                    var point = new SpDetectionPoint_Mult
                    {
                        Name = "P" + p,
                        Color_L = Reading(50 + k),
                        Color_A = Reading(10 + k, false),
                        Color_B = Reading(-5 + k),
                        Color_DE94 = Reading(1 + k),
                        Gloss = Reading(80 + k),
                        IsOK = p == 1,
                        ErrorMesg = p == 1 ? string.Empty : "b超差",
                        DetTime = new DateTime(2026, 3, 1, 8, 0, k)
                    };
                    group.SpDetectionPointList.Add(point);
                    points.Add(point);
                }
                product.SpDetectionGroupList.Add(group);
            }

            Assert.True(_bll.AddRange(product.ToModel_DB()));
            var rows = _bll.GetModelListByProductId(product.ProductId);

            // DisplayName joins group and point names with an underscore; insertion and DetTime
            // order coincide here, so either order gives this sequence.
            Assert.Equal(new[] { "G1_P1", "G1_P2", "G2_P1", "G2_P2" }, rows.Select(r => r.DisplayName));
            Assert.All(rows, r => Assert.Equal("QR-P", r.QRCode));
            // All four rows share one ProductGuid, and there is one GroupGuid per group, the first
            // two rows being group 1.
            Assert.Single(rows.Select(r => r.ProductGuid).Distinct());
            Assert.Equal(2, rows.Select(r => r.GroupGuid).Distinct().Count());
            Assert.Equal(rows[0].GroupGuid, rows[1].GroupGuid);
            for (int n = 0; n < 4; n++)
            {
                Assert.Equal(Expected(points[n]), Stored(rows[n]));
                // Checks the derived L difference, 0.5 from the Reading helper.
                Assert.Equal(0.5, rows[n].Color_L_Del);
            }
        }

        [Fact]
        public void Single_Add_ReadsBack()
        {
            var single = Single(NewId(), new DateTime(2026, 3, 2, 9, 30, 0));

            Assert.True(_bll.Add(single.ToModelDB()));
            var row = Assert.Single(_bll.GetModelListByProductId(single.ProductId));

            Assert.Equal("QR-" + single.ProductId, row.QRCode);
            // A single-point record carries no display name.
            Assert.Equal(string.Empty, row.DisplayName);
            Assert.Equal(Expected(single), Stored(row));
        }

        [Fact]
        public void TimeRange_IncludesBothBoundsAndLeavesOutTheRest()
        {
            string productId = NewId();
            DateTime start = new DateTime(2001, 5, 1, 8, 0, 0), end = new DateTime(2001, 5, 1, 17, 0, 0);
            // Rows are added out of order, including one a second before start and one a second
            // after end.
            AddSingles(productId, end.AddSeconds(1), end, start, start.AddSeconds(-1));

            var rows = _bll.GetModelListByTraysCreateTime(start, end);

            // Only the two bound times come back, in ascending order, so both bounds are
            // inclusive.
            Assert.Equal(new[] { start, end }, rows.Select(r => r.DetTime));
            // The count for this product over the same range agrees with the query: the two rows
            // at the bounds.
            Assert.Equal(2, _bll.GetModelProductionCount(productId, start, end));
        }

        [Fact]
        public void RecentProduction_GivesTheLastStoredOrderedByDetTime()
        {
            DateTime t = new DateTime(2002, 1, 1, 12, 0, 0);
            // The row a day earlier is both the first inserted and the oldest, so the last three
            // come out either way; they return ascending by DetTime.
            AddSingles(NewId(), t.AddDays(-1), t.AddSeconds(2), t, t.AddSeconds(1));

            var rows = _bll.GetListByRecentProduction(3);

            Assert.Equal(new[] { t, t.AddSeconds(1), t.AddSeconds(2) }, rows.Select(r => r.DetTime));
        }

        [Fact]
        public void ExecuteReader_ReadsRows_ThenDeleteOfTheProductSucceeds()
        {
            string productId = NewId();
            AddSingles(productId, new DateTime(2026, 4, 1), new DateTime(2026, 4, 2), new DateTime(2026, 4, 3));

            // Each reader is disposed by its using block before the delete that follows.
            using (SQLiteDataReader reader = DbHelperSQLite.ExecuteReader("select ProductId from SpDetection_Model_DB_TB where ProductId = @ProductId", new SQLiteParameter("@ProductId", productId)))
            {
                int count = 0;
                while (reader.Read()) count++;
                Assert.Equal(3, count);
            }
            using (SQLiteDataReader reader = DbHelperSQLite.ExecuteReader("select count(*) from SpDetection_Model_DB_TB"))
            {
                Assert.True(reader.Read());
                // At least 3, not exactly 3, because other tests' rows share the table.
                Assert.True(reader.GetInt64(0) >= 3);
            }

            Assert.True(_bll.Delete(productId));
            Assert.Empty(_bll.GetModelListByProductId(productId));
        }

        [Fact]
        public void Delete_UnknownProduct_ReturnsFalse()
        {
            // Deleting an id that matches no rows reports false.
            Assert.False(_bll.Delete(NewId()));
        }

        [Fact]
        public void ExecuteSqlTran_WithOneFailingStatement_RollsAllBack()
        {
            string productId = NewId();
            // The first insert is valid on its own; the second names a table that does not exist.
            var statements = new List<Tuple<string, SQLiteParameter[]>>
            {
                Tuple.Create("insert into SpDetection_Model_DB_TB (ProductId, QRCode, DisplayName, ProductGuid, GroupGuid, Color_L_Enable, Color_A_Enable, Color_B_Enable, Color_DE94_Enable, Color_Gloss_Enable, IsOK, ErrorMesg) values (@ProductId, '', '', '', '', 1, 1, 1, 1, 1, 1, '')",
                    new[] { new SQLiteParameter("@ProductId", productId) }),
                Tuple.Create("insert into NoSuchTable values (1)", new SQLiteParameter[0])
            };

            // The failure makes the whole batch report false, and the query below finds that the
            // first insert did not persist either.
            Assert.False(DbHelperSQLite.ExecuteSqlTran(statements));
            Assert.Empty(_bll.GetModelListByProductId(productId));
        }
    }
}
