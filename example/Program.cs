// Plays the Unity host for one scene built in code: hunger rises, drains health, and at health 0
// the game moves to the GameOver scene.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Components are added in this order, and the first RunFrame sends them Awake and then Start in
// that same order.
GameObject player = new GameObject();
ClampedFloatStat hunger = player.AddComponent<ClampedFloatStat>();
hunger.id = "hunger";
hunger.value = 0;
ClampedFloatStat health = player.AddComponent<ClampedFloatStat>();
health.id = "health";
health.value = 100;
StatCollection stats = player.AddComponent<StatCollection>();
stats.collectionId = "player";

TimedStatIncrementer incrementer = player.AddComponent<TimedStatIncrementer>();
incrementer.stats = stats;
incrementer.statToIncrement = "hunger";
// At 0.5 s a frame, a rate of 10 adds 5 hunger each frame.
incrementer.rate = 10;

StatLink link = player.AddComponent<StatLink>();
link.stats = stats;
link.focusedStatId = "hunger";
link.linkedStatId = "health";
// An incRatio of -1 takes each rise of hunger off health one for one: 5 hunger up is 5 health
// down.
link.incRatio = -1;

StatThresholdBang bang = player.AddComponent<StatThresholdBang>();
bang.stats = stats;
bang.focusedStatId = "health";
bang.threshold = 50;
bang.bangListener.AddListener(() => Console.WriteLine("Bang: health is at or below 50"));

StatChangeScene changeScene = player.AddComponent<StatChangeScene>();
changeScene.stats = stats;
changeScene.focusedStatId = "health";
changeScene.threshold = 0;
changeScene.sceneToLoad = "GameOver";

// Hunger reaches 100 and health 0 on frame 20; the scene loads during that frame, so this check
// then ends the loop.
while (SceneManager.GetActiveScene().name != "GameOver")
{
    Host.RunFrame(0.5f);
    Console.WriteLine("frame {0}: hunger {1}, health {2}", Time.renderedFrameCount, hunger.value, health.value);
}
Console.WriteLine("Health reached 0: GameOver is the active scene.");
