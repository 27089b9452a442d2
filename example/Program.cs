// The start: builds the game's scene, then plays it from lines of input, "<frames> <word>...", and
// prints the state after each line. See the README for the words.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

// Invariant culture keeps float.Parse reading 0.5 and the F2 formats printing a dot, whatever the
// machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var scene = new Scene();
// A word is an axis with a signed decimal (Horizontal=-0.5), a button (mouse0, mouse1, space),
// masterValue with a signed integer, or spawnBlock or shootNow with 0 or 1.
var word = new Regex(@"^((Horizontal|Vertical)=-?\d+(\.\d+)?|mouse0|mouse1|space|masterValue=-?\d+|(spawnBlock|shootNow)=[01])$");
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0 || words[0].StartsWith("#")) continue;
	// When the first word is not an integer, that word is reported. Otherwise the first later word
	// the pattern rejects is reported, or null when all pass, so "10 jump" reports jump and skips
	// the line.
	string unknown = int.TryParse(words[0], out int frames) ? words.Skip(1).FirstOrDefault(w => !word.IsMatch(w)) : words[0];
	if (unknown != null)
	{
		Console.Error.WriteLine($"unknown word: {unknown}");
		continue;
	}
	// Buttons and axes last only for the line that names them; masterValue, spawnBlock and
	// shootNow are fields and keep their values until a later line changes them.
	Input.held.Clear();
	Input.axes.Clear();
	foreach (string[] pair in words.Skip(1).Select(w => w.Split('=')))
	{
		if (pair.Length == 1) Input.held.Add(pair[0]);
		else if (pair[0] == "masterValue") scene.master.masterValue = int.Parse(pair[1]);
		else if (pair[0] == "spawnBlock") scene.master.spawnBlock = pair[1] == "1";
		else if (pair[0] == "shootNow") scene.bossGun.shootNow = pair[1] == "1";
		else Input.axes[pair[0]] = float.Parse(pair[1]);
	}
	// Zero or negative frames print the state without stepping.
	for (int i = 0; i < frames; i++) Engine.Step();
	Print(scene);
}

static void Print (Scene scene) {
	string Xy (Vector3 v) => $"{v.x:F2},{v.y:F2}";
	int Count<T> () where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Length;
	Animator anim = scene.master.playersAnim;
	// The true argument includes inactive objects, so the beam is found even while it is switched
	// off.
	LineRenderer beam = UnityEngine.Object.FindObjectsOfType<LineRenderer>(true).First();
	var flagged = UnityEngine.Object.FindObjectsOfType<BossPieceSystem>().Where(p => p.bossTookDamage).Select(p => p.gameObject.name);
	// The x of each background part, in its current child order.
	var parts = Enumerable.Range(0, scene.background.transform.childCount).Select(i => $"{scene.background.transform.GetChild(i).position.x:F2}");
	Console.WriteLine($"t={Time.time:F2} masterValue={scene.master.masterValue} timeScale={Time.timeScale:F2} player={Xy(scene.player.transform.position)}"
		+ $" radius={scene.player.GetComponent<CircleCollider2D>().radius:F2} lives={scene.master.playerLives} laser={(scene.laser.hitBoss ? "on" : "off")}"
		+ $" beamEnd={Xy(beam.GetPosition(1))} exhaust={scene.laser.fireExhaust:F2} ready={scene.laser.readyToFire} override={scene.laser.systemOverride}"
		+ $" ammo={scene.missiles.missileAmmo} ActiveLaser={anim.GetBool("ActiveLaser")} FireMissle={anim.GetBool("FireMissle")} pool={scene.boss.genericPool:F2}"
		+ $" flagged={string.Join(",", flagged)} bullets={Count<BulletBehavior>()} bossBullets={Count<BossBullet>()} missiles={Count<MissileBehavior>()}"
		+ $" pickups={Count<PickupScript>()} camera={Camera.main.transform.position.x:F2} background={string.Join(";", parts)}");
}
