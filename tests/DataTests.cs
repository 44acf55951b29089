/*
 * Checks the data layer directly against the database file in the program folder: where the
 * connection points, and materials read by id with their names, UN numbers, toxic-inhalation
 * flags, guide pages and distance records.
 */
using System.Data;
using Xunit;

public class DataTests
{
	[Fact]
	public void DatabaseOfTheProgramFolderGivesAMaterial()
	{
		// The connection string is parsed with SQLiteConnectionStringBuilder, so only its data
		// source path is compared and not the rest of the string.
		IDbConnection conn = DatabaseConnection.Instance.GetConnection();
		Assert.Equal(System.IO.Path.Combine(AppPaths.ApplicationDirectory, "wiser.db"), new System.Data.SQLite.SQLiteConnectionStringBuilder(conn.ConnectionString).DataSource);

		HazardMaterial chlorine = ErgMaterialDao.GetMaterialById(1);

		Assert.Equal("Chlorine", chlorine.GetName());
		Assert.Equal(1017, chlorine.GetUnNumber());
		Assert.True(chlorine.IsTih());
	}

	[Fact]
	public void GuidePageOfAMaterialCarriesItsNumberAndPolymerizeFlag()
	{
		HazardMaterial acrylonitrile = ErgMaterialDao.GetMaterialById(6);

		Assert.Equal(131, acrylonitrile.GetGuidePage().GuidePageNumber);
		Assert.True(acrylonitrile.GetGuidePage().MayPolymerize);
		Assert.False(ErgMaterialDao.GetMaterialById(1).GetGuidePage().MayPolymerize);
	}

	[Fact]
	public void DistancesOfAWaterReactiveMaterialCarryMetricValuesAndGases()
	{
		HazardRecord record = ErgMaterialDao.GetMaterialById(7).GetErgDistances()[0];

		Assert.Equal(1, record.IsWaterReactive);
		Assert.Equal("30", record.SmallDistanceMeter.Isolation);
		Assert.Equal("2.0", record.LargeDistanceMeter.ProtectionNight);
		Assert.Equal("100", record.SmallDistance.Isolation);
		Assert.Equal(new[] { "HCl", "SO2" }, record.TihGases.ConvertAll(m => m.GetFormula()).ToArray());
		// A material with no distance rows must give an empty list; a null list would fail this
		// assert with an exception.
		Assert.Empty(ErgMaterialDao.GetMaterialById(5).GetErgDistances());
	}
}
