// Play: the host's part. Reads the player's input and after each wait shows the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Reads commands from standard input: mouse sets the pointer, fire presses Fire1 for the next
// frame, click calls a behaviour's public method at once, and wait runs the engine that many
// seconds, then prints the scene, live texts and active objects. Quitting exits the process.
Application.quitting += () => Environment.Exit(0);
Scenes.Register();
SceneManager.LoadScene(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    var w = line.Split(' ');
    if (w[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
    if (w[0] == "fire") Input.Press("Fire1");
    if (w[0] == "click") Scenes.Click(w[1]);
    if (w[0] != "wait") continue;
    Engine.Run(float.Parse(w[1]));
    Console.WriteLine("screen " + SceneManager.GetActiveScene().name);
    foreach (var t in Engine.Live<Text>()) Console.WriteLine($"  {t.gameObject}: \"{t.text}\"");
    foreach (var g in Engine.objects.Where(g => g.activeInHierarchy)) Console.WriteLine($"  {g} {g.transform.position}");
}
