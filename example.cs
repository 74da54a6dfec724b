/*
 * Takes scene names from the command line, registers each under the gameplay scenes path in the
 * Addressables catalog, and loads the first one through a component whose private fields are set
 * by reflection. It then prints the scene state and the loading priority after each coroutine
 * step.
 */
#:project src/AddressableScenes.csproj
// Plays the engine's part: lists the named scenes, fills and calls a LoadAddressableScene, runs its coroutine.
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.AddressableAssets;

foreach (var name in args)
{
    Addressables.Catalog.Add($"Assets/Gameplay/Scenes/{name}.unity");
}

var component = new LoadAddressableScene();
var flags = BindingFlags.NonPublic | BindingFlags.Instance;
typeof(LoadAddressableScene).GetField("_sceneName", flags).SetValue(component, args[0]);
typeof(LoadAddressableScene).GetField("_activateOnLoad", flags).SetValue(component, false);
component.LoadScene();
Console.WriteLine($"Loading {args[0]}, priority {Application.backgroundLoadingPriority}");

var coroutine = component.ActivateSceneAsync();
while (coroutine.MoveNext())
{
    ((IEnumerator)coroutine.Current).MoveNext();
    var scene = component.GetSceneLoadOperation().Result.Scene;
    Console.WriteLine($"{scene.name} loaded: {scene.isLoaded}, priority {Application.backgroundLoadingPriority}");
}
