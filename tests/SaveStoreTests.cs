using System.IO;
using Xunit;

public class SaveStoreTests : World
{
	[Fact]
	public void AGameSettingSurvivesSaveAndLoad()
	{
		WaterQualitySettings.UseHighQuality = true;
		CustomPlayerPrefs.Save();
		CustomPlayerPrefs.SetEntry("waterQuality", false);   // changed again, not saved

		CustomPlayerPrefs.Load();

		Assert.True(WaterQualitySettings.UseHighQuality);
		Assert.True(File.Exists(Path.Combine(DataDir, "CustomPlayerPrefs.json")));
	}
}
