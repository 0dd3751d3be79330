/*
 * Xunit tests of the Hangar job board and of each kind of job goal, run on the Jobs scenes. Jobs
 * are seeded as Job_i_ID and Job_i prefs entries, which the JobOwnerAccount restores on a Hangar
 * load. The helpers then press the board's buttons and read its panels. Board tests cover
 * offering, taking, abandoning, turning in and buying a resource load. Level tests make a saved
 * job current, play Asteroids and read stars from the job's extension component.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The job board and the jobs' goals, in the scenes under Scenes/Jobs.</summary>
public class JobTests : World
{
	static readonly string Scenes = Path.Combine(AppContext.BaseDirectory, "Scenes", "Jobs");

	public JobTests()
	{
		UseScenes("Jobs");
	}

	static JobOwnerAccount Owner { get { return Object.FindObjectOfType<JobOwnerAccount>(); } }

	static void Load(string scene) { Application.LoadLevel(scene); Frames(2); }

	static void Press(string button) { GameObject.Find(button).GetComponent<Button>().Press(); Frames(2); }

	/// <summary>Saved jobs, as the account restores them on its first Hangar load.</summary>
	static void Saved(params string[] jobs)
	{
		// Each entry is an id, a colon and JobData attribute text: as the second entry,
		// 3:GetScoreTarget="300" puts 3 in Job_1_ID and a JobData element with that attribute in
		// Job_1, while an entry such as 2: saves an element with no attributes.
		for (int i = 0; i < jobs.Length; i++)
		{
			string[] idAndData = jobs[i].Split(':');
			CustomPlayerPrefs.SetEntry("Job_" + i + "_ID", int.Parse(idAndData[0]));
			CustomPlayerPrefs.SetEntry("Job_" + i, "<JobData " + idAndData[1] + "/>");
		}
	}

	static void OpenBoard()
	{
		if (Application.loadedLevelName != "Hangar") Load("Hangar");
		Press("JobsButton");
	}

	static JobInfoPanelGUI Panel(int slot)
	{
		// Last takes the last panel FindObjectsOfType returns for the slot, and throws if no panel
		// has that JobIndex.
		return Object.FindObjectsOfType<JobInfoPanelGUI>().Last(p => p.JobIndex == slot);
	}

	[Fact]
	public void TheBoardOffersTheTutorialFirstThenJobsWithinTheFameLimits()
	{
		OpenBoard();
		Assert.Equal("Tutorial", Panel(0).JobRef.JobName);
		int[] ids = Enumerable.Range(0, 3).Select(Owner.GetActiveJobID).ToArray();
		Assert.Equal(3, ids.Distinct().Count());
		Assert.DoesNotContain(8, ids);
		Assert.Equal("Fame\n10", GameObject.Find("Fame").GetComponent<Text>().text);
		Assert.Equal("600", GameObject.Find("FillCost").GetComponent<Text>().text);

		// A new player's fame shows as 10 and job 8 is not offered; closing and reopening must
		// keep the same three ids and job objects, with slot 0's id saved as 1.
		Press("Close");
		Press("JobsButton");
		Assert.Equal(ids, Enumerable.Range(0, 3).Select(Owner.GetActiveJobID).ToArray());
		Assert.All(Enumerable.Range(0, 3), i => Assert.Same(Owner.GetActiveJob(i), Panel(i).JobRef));
		Assert.Equal(1, CustomPlayerPrefs.GetInt("Job_0_ID", -1));
	}

	[Fact]
	public void AJobPressedOnTheBoardBecomesCurrentAndLoadsItsLevel()
	{
		OpenBoard();
		Panel(0).GetComponent<Button>().Press();
		Frames(2);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal("Tutorial", Owner.CurrentJob.JobName);

		OpenBoard();
		Assert.True(Panel(0).CanBeFinished);
		Assert.True(Panel(0).LastStar.GetChild(0).gameObject.activeSelf);
		Panel(1).GetComponent<Button>().Press();
		Frames(2);
		Assert.Contains(Application.loadedLevelName, new[] { "Asteroids", "Waterworld", "Metropolis" });
	}

	[Fact]
	public void AbandoningAJobCostsItsFeeInCrystalsAndNeedsThemAll()
	{
		// Three saved jobs without progress and 5 crystals: the skip on slot 1 dims the board to
		// 0.25 while confirming, and OK leaves 0 crystals, destroys the old job and fills slot 1
		// anew.
		Saved("2:", "4:", "5:");
		StoreInventory.GiveItem("currency_crystal", 5);
		OpenBoard();
		BaseJob old = Panel(1).JobRef;
		Panel(1).SkipButton.Press();
		Assert.Equal(0.25f, Object.FindObjectOfType<JobSelectionGUI>().GetComponent<CanvasGroup>().alpha);
		Press("OkButton");
		Wait(1);
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_crystal"));
		Assert.True(old == null);
		Assert.NotNull(Owner.GetActiveJob(1));
		Assert.Equal(1f, Object.FindObjectOfType<JobSelectionGUI>().GetComponent<CanvasGroup>().alpha);

		BaseJob kept = Panel(2).JobRef;
		// With no crystals left the second skip ends in a popup; after it is dismissed slot 2
		// keeps the same job and the board is back at full alpha.
		Panel(2).SkipButton.Press();
		Press("OkButton");
		Assert.Equal("22", Object.FindObjectOfType<PopupGUI>().MessageText.text);
		Press("OkButton");
		Assert.Same(kept, Owner.GetActiveJob(2));
		Assert.Equal(1f, Object.FindObjectOfType<JobSelectionGUI>().GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void AFinishedJobIsTurnedInForFameAndItsReward()
	{
		// Slot 0 has met its collect target with four best stars and slot 1 has no score yet; the
		// skip on a finishable panel turns the job in: fame 10 to 14, 400 credits, PlayerFame
		// saved and the slot filled again.
		Saved("0:BestStars=\"4\" CollectResourceCurrent=\"15\" CollectResourceTarget=\"15\"", "3:GetScoreCurrent=\"0\" GetScoreTarget=\"300\"");
		OpenBoard();
		Assert.True(Panel(0).LastStar.GetChild(0).gameObject.activeSelf);
		Assert.False(Panel(1).CanBeFinished);

		string log = Logged(() => { Panel(0).SkipButton.Press(); Frames(2); });
		Assert.Equal(14, Owner.Fame);
		Assert.Equal(400, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Equal(14, CustomPlayerPrefs.GetInt("PlayerFame", 0));
		Assert.Contains("Analytics event: Hangar / FinishJob / CollectResources / 4", log);
		Assert.NotNull(Object.FindObjectOfType<JobFinishDisplayGUI>());
		Assert.NotNull(Owner.GetActiveJob(0));
		Assert.Equal("Fame: 14", GameObject.Find("Fame").GetComponent<Text>().text);
	}

	[Fact]
	public void AFullResourceLoadIsBoughtWithCreditsAndFillsTheShipInTheNextLevel()
	{
		OpenBoard();
		Press("FullLoad");
		Assert.Equal("31 60", Object.FindObjectOfType<PopupGUI>().MessageText.text);
		Press("OkButton");

		// Without credits the purchase only shows a popup; with 650 the load costs the 600 the
		// board showed, leaving 50, and the next level starts with 100 blue and ResourceFillAmount
		// back at 0.
		StoreInventory.GiveItem("currency_credit", 650);
		Press("FullLoad");
		Assert.Equal("210 600", Object.FindObjectOfType<PopupGUI>().MessageText.text);
		Press("OkButton");
		Assert.Equal(50, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Equal("-", GameObject.Find("FillCost").GetComponent<Text>().text);

		Load("Asteroids");
		ResourceOwner ship = GameObject.Find("player").GetComponent<ResourceOwner>();
		Assert.Equal(100, ship.ResourceHaul.GetResource(ResourceTypes.BLUE));
		Assert.Equal(0f, CustomPlayerPrefs.GetFloat("ResourceFillAmount", 0f));
	}

	[Fact]
	public void JobsAndFameAreRestoredAfterARestart()
	{
		Load("Hangar");
		// Fame goes from 10 to 15, and after Restart the fame, the job ids and the titles must
		// come back unchanged.
		Owner.ModFame(5);
		Press("JobsButton");
		string[] shown = Enumerable.Range(0, 3).Select(i => Panel(i).JobTitle.text).ToArray();
		int[] ids = Enumerable.Range(0, 3).Select(Owner.GetActiveJobID).ToArray();

		Restart();
		OpenBoard();
		Assert.Equal(15, Owner.Fame);
		Assert.Equal(ids, Enumerable.Range(0, 3).Select(Owner.GetActiveJobID).ToArray());
		Assert.Equal(shown, Enumerable.Range(0, 3).Select(i => Panel(i).JobTitle.text).ToArray());
	}

	/// <summary>Makes the saved job in slot 0 current and plays it in the level.</summary>
	static BaseJob Play(params string[] jobs)
	{
		// Saved entries are restored on the Hangar load, so that load comes before TakeJob takes
		// slot 0 under its saved id.
		Saved(jobs);
		Load("Hangar");
		Owner.TakeJob(Owner.GetActiveJob(0), Owner.GetActiveJobID(0));
		Load("Asteroids");
		return Owner.CurrentJob;
	}

	[Fact]
	public void ResourceJobsCountThePickupsAndTheShotsOfTheirResource()
	{
		// One primary shot earns no star for the current collect job or the idle use job; once the
		// use job is current, four shots a tenth of a second apart earn it one.
		BaseJob collect = Play("0:CollectResourceTarget=\"10\"", "2:UseResourceTarget=\"10\"");
		Object.FindObjectOfType<WeaponUser>().UseWeaponSlot(WeaponSlots.PRIMARY);
		Frames(2);
		Assert.Equal("4", GameObject.Find("Current").GetComponentInChildren<Text>().text);
		Assert.Equal(0, collect.GetComponent<CollectResourcesJobExtension>().GetStarReward());
		Assert.Equal(0f, Owner.GetActiveJob(1).GetComponent<UseResourcesJobExtension>().GetStarReward());

		Load("Hangar");
		Owner.TakeJob(Owner.GetActiveJob(1), 2);
		Load("Asteroids");
		WeaponUser weapons = Object.FindObjectOfType<WeaponUser>();
		Frames(10);
		for (int i = 0; i < 4; i++) { weapons.UseWeaponSlot(WeaponSlots.PRIMARY); Wait(0.1f); }
		Assert.Equal(1, Owner.CurrentJob.GetComponent<UseResourcesJobExtension>().GetStarReward());
	}

	[Fact]
	public void KillAndScoreJobsCountTheEnemiesDestroyed()
	{
		// Destroying two drones and the fighter gives the current kill-specific job 2 stars and
		// the idle kill job none; later one damage point on drone1 gives the kill job 1 star, and
		// destroying the fighter gives the score job 3.
		BaseJob drones = Play("6:KillSpecificTarget=\"2\"", "5:KillTarget=\"3\"", "3:GetScoreTarget=\"40\"");
		foreach (string enemy in new[] { "drone1", "fighter", "drone2" })
		{
			GameObject.Find(enemy).GetComponent<Destructable>().Damage(100);
			Frames(1);
		}
		Assert.Equal(2, drones.GetComponent<KillSpecificJobExtension>().GetStarReward());
		Assert.Equal(0, Owner.GetActiveJob(1).GetComponent<KillJobExtension>().GetStarReward());
		Assert.Equal("16 215 2", GameObject.Find("Info").GetComponent<Text>().text);

		Load("Hangar");
		Owner.TakeJob(Owner.GetActiveJob(1), 5);
		Load("Asteroids");
		GameObject.Find("drone1").GetComponent<Destructable>().Damage(1);
		Frames(1);
		Assert.Equal(1, Owner.CurrentJob.GetComponent<KillJobExtension>().GetStarReward());

		Load("Hangar");
		Owner.TakeJob(Owner.GetActiveJob(2), 3);
		Load("Asteroids");
		GameObject.Find("fighter").GetComponent<Destructable>().Damage(100);
		Frames(1);
		Assert.Equal(3, Owner.CurrentJob.GetComponent<GetScoreJobExtension>().GetStarReward());
	}

	[Fact]
	public void SurvivalCountsTheTimeAndTheSpawnerAddsItsObjectsAfterTheFirstStar()
	{
		// The survival job has no star at 2.5 s and one by 10 s, when the bonus target also
		// appears; the same job taken again brings it back by 10.5 s.
		BaseJob job = Play("7:SurviveTarget=\"20\"");
		Wait(2.5f);
		Assert.Equal(0, job.GetComponent<SurvivalJobExtension>().GetStarReward());
		Assert.Null(GameObject.Find("bonusTarget(Clone)"));
		Wait(7.5f);
		Assert.Equal(1, job.GetComponent<SurvivalJobExtension>().GetStarReward());
		Assert.NotNull(GameObject.Find("bonusTarget(Clone)"));

		Load("Hangar");
		Owner.TakeJob(job, 7);
		Load("Asteroids");
		Wait(10.5f);
		Assert.NotNull(GameObject.Find("bonusTarget(Clone)"));
	}

	[Fact]
	public void TheEmailJobSendsTheRunsScoreWhenThePlayerIsDestroyed()
	{
		Saved("9:");
		OpenBoard();
		GameObject.Find("Field").GetComponent<InputField>().text = "pilot@example.org";
		Press("EmailOk");
		Assert.False(GameObject.Find("jobSelectionGUI").transform.Find("Email").gameObject.activeSelf);
		Owner.TakeJob(Owner.GetActiveJob(0), 9);
		Load("Asteroids");
		GameObject.Find("drone1").GetComponent<Destructable>().Damage(1);
		Wait(1.5f);

		// Destroying the player sends the run's score to the score service and logs the result;
		// slot 0 then stays empty, even after Restart, until the board is opened again.
		string log = Logged(() => { GameObject.Find("player").GetComponent<Destructable>().Damage(1); Wait(0.5f); });
		Assert.Contains("Service=DALBEMEX_SCORE", log);
		Assert.Contains("DalbeMex score 20 for pilot@example.org: OK", log);
		Load("Hangar");
		Assert.Null(Owner.GetActiveJob(0));
		Restart();
		Load("Hangar");
		Assert.Null(Owner.GetActiveJob(0));
		Press("JobsButton");
		Assert.Same(Owner.GetActiveJob(0), Panel(0).JobRef);
		Assert.NotNull(Owner.GetActiveJob(0));
	}

	[Fact]
	public void MissingStarThresholdsAreSpreadUpToTheWholeTargetAndEqualFameLimitsMeanNone()
	{
		Load("Hangar");
		var jobs = PrefabFile.LoadIntoScene(Path.Combine(Scenes, "StarRules.json"));
		BaseJob half = jobs[0].GetComponent<BaseJob>(), none = jobs[1].GetComponent<BaseJob>();
		half.InitializeJob(Owner);
		none.InitializeJob(Owner);
		// Loads kill progress against a target of 12 and reads the stars: half reaches a star at
		// 6, 9 and 12 kills, and none at 4, 8 and 12.
		Func<BaseJob, int, int> stars = (job, kills) =>
		{
			job.LoadJobFromString("<JobData KillCurrent=\"" + kills + "\" KillTarget=\"12\"/>");
			return job.CurrentCompletion.CurrentStars;
		};
		Assert.Equal(new[] { 0, 1, 1, 2, 3 }, new[] { 5, 6, 8, 9, 12 }.Select(k => stars(half, k)).ToArray());
		Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, new[] { 3, 4, 7, 8, 11, 12 }.Select(k => stars(none, k)).ToArray());

		// At the starting fame, none can be taken, while half needs the point that ModFame(1)
		// adds.
		Assert.True(none.GetComponent<FameLimitedJobExtension>().CanBeTakenByPlayer(Owner));
		Assert.False(half.GetComponent<FameLimitedJobExtension>().CanBeTakenByPlayer(Owner));
		Owner.ModFame(1);
		Assert.True(half.GetComponent<FameLimitedJobExtension>().CanBeTakenByPlayer(Owner));
	}
}
