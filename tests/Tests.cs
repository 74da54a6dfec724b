/*
 * xUnit checks of key lookup, scene loading and unloading by name, and the scene component, run
 * against the stub's static Catalog and loading priority. Each test adds its own keys to Catalog
 * and none removes them, so keys persist across tests.
 */
using System;
using System.Collections;
using System.Reflection;
using Elmetra;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using Xunit;

public class Tests
{
    [Fact]
    public void ExistsFindsOnlyListedKeys()
    {
        Addressables.Catalog.Add("Listed");
        Assert.True(AddressablesHelper.Exists("Listed"));
        // An AssetReference that wraps a listed key is expected to count as present, just as the
        // bare key does.
        Assert.True(AddressablesHelper.Exists(new AssetReference("Listed")));
        Assert.False(AddressablesHelper.Exists("Missing"));
    }

    [Fact]
    public void FastLoadingLastsUntilBothLoadsEndAndUnloadIsByName()
    {
        Addressables.Catalog.Add("Assets/Gameplay/Scenes/A.unity");
        Addressables.Catalog.Add("Assets/Gameplay/Scenes/B.unity");
        var before = Application.backgroundLoadingPriority;
        var a = AddressablesScenesManager.LoadSceneAsync("A", LoadSceneMode.Additive);
        var b = AddressablesScenesManager.LoadSceneAsync("B", LoadSceneMode.Additive);
        // Unloading by name is expected to throw while A's load handle has not yet run.
        Assert.Throws<Exception>(() => AddressablesScenesManager.UnloadSceneAsync("A", true));
        a.WaitForCompletion();
        // While B is still pending the priority must stay High; it returns to its earlier value
        // only once both loads complete.
        Assert.Equal(ThreadPriority.High, Application.backgroundLoadingPriority);
        b.WaitForCompletion();
        Assert.Equal(before, Application.backgroundLoadingPriority);

        AddressablesScenesManager.UnloadSceneAsync("A", true).WaitForCompletion();
        // Unloading A must leave B loaded, and a second unload of A must throw again.
        Assert.False(a.Result.Scene.isLoaded);
        Assert.True(b.Result.Scene.isLoaded);
        Assert.Throws<Exception>(() => AddressablesScenesManager.UnloadSceneAsync("A", true));
        AddressablesScenesManager.LoadSceneAsync("B", LoadSceneMode.Single).WaitForCompletion();
    }

    [Fact]
    public void ComponentActivatesItsHeldSceneInItsCoroutine()
    {
        Addressables.Catalog.Add("Assets/Gameplay/Scenes/C.unity");
        var component = new LoadAddressableScene();
        var flags = BindingFlags.NonPublic | BindingFlags.Instance;
        typeof(LoadAddressableScene).GetField("_sceneName", flags).SetValue(component, "C");
        typeof(LoadAddressableScene).GetField("_activateOnLoad", flags).SetValue(component, false);
        component.LoadScene();
        var coroutine = component.ActivateSceneAsync();

        // The scene must still be inactive after the first yielded handle runs, and loaded after
        // the second.
        coroutine.MoveNext();
        ((IEnumerator)coroutine.Current).MoveNext();
        Assert.False(component.GetSceneLoadOperation().Result.Scene.isLoaded);
        coroutine.MoveNext();
        ((IEnumerator)coroutine.Current).MoveNext();
        Assert.True(component.GetSceneLoadOperation().Result.Scene.isLoaded);
        AddressablesScenesManager.UnloadSceneAsync("C", true);
    }
}
