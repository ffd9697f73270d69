// One test for each job of the game, played through the example's load and frames as the start does.
// One class, since the scripts' statics are shared.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through Moteur.Load and Moteur.Frame as Main does, feeding input lines and
/// checking the "GUI:" and "Scene:" lines of the last frame. The constructor resets two statics of
/// the game's scripts and reloads the scene, so each test starts at the main menu with fresh time
/// and quit flag. Count and Force then read the scene by object name, and Throws repeats a throw
/// with the frames that follow it, so a test can reach any throw count.
/// </summary>
public class JobsTests {
	// Start in the menu, Init in the sub-menu, then the frames that rack the pins and spawn the ball.
	static readonly string[] ToGame = { "click 150 250", "click 150 250", "", "" };

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one; Load does not
	/// touch these statics, hence they are reset here.
	/// </summary>
	public JobsTests() {
		GestionQuille.scoreGame = 0;
		GestionBalle.isOnFloor = false;
		Moteur.Load();
	}

	static string Play(params string[] lines) {
		// ToArray runs Frame on every line, in order, before Last keeps only the final frame's two
		// lines.
		return string.Join("\n", lines.Select(Moteur.Frame).ToArray().Last());
	}

	static int Count(string name) => GameObject.scene.Count(g => g.name == name);

	/// <summary>
	/// Ball 0 is the first boule(Clone) still in the scene, in the order clones were added;
	/// ElementAt throws if there are fewer.
	/// </summary>
	static Vector3 Force(int ball) => GameObject.scene.Where(g => g.name == "boule(Clone)").ElementAt(ball).rigidbody.force;

	// Each throw: the click, then the frames that spawn the next ball (and rerack 3 s after two).
	static void Throws(int count) {
		for (int i = 0; i < count; i++) {
			// "wait 3" moves time on by three seconds in one frame; the empty lines add 0.02 s
			// each.
			Play("click 400 100", "", "wait 3", "", "");
		}
	}

	[Fact]
	public void MainMenuShowsAfficheAndStartOpensSubMenu() {
		Assert.StartsWith("GUI: <affiche> [start] [quit]\n", Play(""));
		Assert.StartsWith("GUI: <affiche> [init] [instructions] [quit]\n", Play("click 150 250", ""));
	}

	[Fact]
	public void SubMenuInitStartsPlay() {
		Assert.StartsWith("GUI: <affiche> [init] [instructions] [quit]\n", Play("click 150 250", ""));
		Assert.StartsWith("GUI: Score :0 Lancés :0\n", Play("click 150 250", ""));
	}

	[Fact]
	public void InstructionsShowTableau3AndRetourGoesBack() {
		Assert.StartsWith("GUI: <affiche> <tableau3> [retour]\n", Play("click 150 250", "click 150 400", ""));
		Assert.StartsWith("GUI: <affiche> [init] [instructions] [quit]\n", Play("click 150 250", ""));
	}

	[Theory]
	[InlineData("")]
	[InlineData("click 150 250")]
	[InlineData("key Escape")]
	public void QuitEndsTheProgramOnTheNextFrame(string toScreen) {
		// Frame turns y 250 into mousePosition y 350, and GUI.Button turns it back to 250 before
		// testing the rect.
		Play(toScreen, "click 600 250");
		Assert.False(Application.quitCalled);
		Play("");
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void InitRacksTenPinsAndSpawnsTheBall() {
		GestionQuille.scoreGame = 5;
		// The score is set to 5 first, so reaching play must bring it back to 0.
		Assert.StartsWith("GUI: Score :0 Lancés :0\nScene: 1 Depart, 1 Menu, 10 quille(Clone), 1 boule(Clone)", Play(ToGame));
		var expected = new[] { "(0, 10, 0)", "(2, 10, 0)", "(4, 10, 0)", "(6, 10, 0)", "(1, 10, -1.5)", "(3, 10, -1.5)",
			"(5, 10, -1.5)", "(2, 10, -3)", "(4, 10, -3)", "(3, 10, -4.5)" };
		// Four rows of 4, 3, 2 and 1 pins, 2 apart in x, each row 1.5 further back in z and
		// shifted 1 in x.
		Assert.Equal(expected, GameObject.FindGameObjectsWithTag("quille").Select(g => g.transform.position.ToString()));
		Assert.Equal("(3, 26, -6)", GameObject.FindGameObjectsWithTag("boule").Single().transform.position.ToString());
	}

	[Fact]
	public void ThrowPushesTheBallAndTwoThrowsRerack() {
		Play(ToGame);
		Play("hit boule(Clone) Depart", "click 200 100", "");
		var force = Force(0);
		// The click at x 200 lies left of centre: d = (200 - 400, 500 - 300, 300) = (-200, 200,
		// 300), so the ray's x is negative.
		Assert.True(force.x < 0 && force.y == 0 && force.z == -force.x, force.ToString());
		Assert.Equal(2, Count("boule(Clone)"));
		Play("wait 3");
		Assert.Equal(1, Count("boule(Clone)"));
		// The rerack comes 3 s after the second throw, even once its ball has left Depart, and keeps the score.
		GestionQuille.scoreGame = 3;
		Assert.StartsWith("GUI: Score :3 Lancés :1\nScene: 1 Depart, 1 Menu, 10 quille(Clone)", Play("click 400 100", "", "hit boule(Clone) Menu"));
		Assert.StartsWith("GUI: Score :3 Lancés :1\nScene: 1 Depart, 1 Menu, 20 quille(Clone)", Play("wait 3", ""));
		Play("wait 1");
		Assert.Equal(10, Count("quille(Clone)"));
		Play("hit boule(Clone) Depart");
		Throws(1);
		Assert.StartsWith("GUI: Score :3 Lancés :2\n", Play(""));
	}

	[Fact]
	public void ClickThrowsOnlyWhileTheBallLastTouchedDepart() {
		Play(ToGame);
		Play("click 400 100");
		Assert.Equal(default, Force(0));
		// The later hit on Menu replaces the touch on Depart, so this click must not push.
		Play("hit boule(Clone) Depart", "hit boule(Clone) Menu", "click 400 100");
		Assert.Equal(default, Force(0));
		Play("hit boule(Clone) Depart", "click 400 100");
		Assert.NotEqual(default, Force(0));
	}

	[Fact]
	public void BallKnockingAPinRemovesBothAndScores() {
		Play(ToGame);
		Assert.StartsWith("GUI: Score :1 Lancés :0\n", Play("hit boule(Clone) quille(Clone)"));
		Play("wait 0.5");
		Assert.Equal((9, 1), (Count("quille(Clone)"), Count("boule(Clone)")));
		Play("wait 1");
		Assert.Equal(0, Count("boule(Clone)"));
	}

	[Fact]
	public void PinOnPinRemovesPinsWithoutScoring() {
		Play(ToGame);
		// Frame picks a second pin that is not the first, so two distinct pins collide.
		Play("hit quille(Clone) quille(Clone)", "wait 0.5");
		Assert.Equal(8, Count("quille(Clone)"));
		Assert.Equal(0, GestionQuille.scoreGame);
	}

	[Fact]
	public void PauseShowsScoreAndRecommenceClearsThrows() {
		Play(ToGame);
		Play("hit boule(Clone) Depart");
		Throws(1);
		GestionQuille.scoreGame = 2;
		Assert.StartsWith("GUI: Score :2 Lancés :1 [recommence] [quit] Score actuel :2\n", Play("key Escape"));
		Assert.StartsWith("GUI: Score :2 Lancés :0\nScene: 1 Depart, 1 Menu, 10 quille(Clone)", Play("click 150 250", ""));
	}

	[Fact]
	public void TwentyThrowsShowTheScoreScreen() {
		Play(ToGame);
		Play("hit boule(Clone) Depart");
		// With the throw below these make twenty, shown as Lancés :10.
		Throws(19);
		GestionQuille.scoreGame = 7;
		Assert.StartsWith("GUI: Score :7 Lancés :10\n", Play("click 400 100", ""));
		Assert.StartsWith("GUI: <affiche> [start] [quit] Score :7\n", Play("wait 3"));
		Assert.StartsWith("GUI: Score :0 Lancés :0\n", Play("click 150 250", "", ""));
		Throws(20);
		Assert.StartsWith("GUI: <affiche> [start] [quit] Score :0\n", Play(""));
		Play("click 600 250", "");
		Assert.True(Application.quitCalled);
	}
}
