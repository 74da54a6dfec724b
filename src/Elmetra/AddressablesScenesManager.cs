/*
 * Loads Addressable scenes by short name from Assets/Gameplay/Scenes and lets them be unloaded
 * later by that name. Each load first starts the platform fast-loading process, and the completion
 * handler ends it. The completion handler also stores the finished handle in a shared dictionary,
 * which unloading looks up and clears. A scene that has not finished loading, or that was already
 * unloaded, is not in the dictionary, so unloading it throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace Elmetra
{
    public static class AddressablesScenesManager
    {
        /// <summary>
        /// Static and shared by every caller; it holds handles only from completed loads.
        /// </summary>
        private static Dictionary<string, AsyncOperationHandle> _sceneHandles = new Dictionary<string, AsyncOperationHandle>();

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(string sceneName,
            LoadSceneMode mode,
            bool activateOnLoad = true)
        {
            PlatformManager.Instance.GetFastLoadingManager().StartFastLoadProcess();

            // For example, "Level1" becomes the key "Assets/Gameplay/Scenes/Level1.unity".
            var asyncOperationHandle = Addressables.LoadSceneAsync($"Assets/Gameplay/Scenes/{sceneName}.unity", mode, activateOnLoad);
            asyncOperationHandle.Completed += OnSceneLoadedEventHandler;
        
            return asyncOperationHandle;
        }

        private static void OnSceneLoadedEventHandler(AsyncOperationHandle<SceneInstance> asyncOperationHandle)
        {
            // Detached so the handler does not stay attached to this handle after it has run.
            asyncOperationHandle.Completed -= OnSceneLoadedEventHandler;
            PlatformManager.Instance.GetFastLoadingManager().EndFastLoadProcess();
            
            // Keyed by the loaded scene's own name, so unloading needs that name; loading a scene
            // loaded again replaces its earlier handle.
            _sceneHandles[asyncOperationHandle.Result.Scene.name] = asyncOperationHandle;
        }

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(string sceneName, bool autoReleaseHandle)
        {
            if (_sceneHandles.TryGetValue(sceneName, out var sceneToUnload))
            {
                var result = Addressables.UnloadSceneAsync(sceneToUnload, autoReleaseHandle);
                // Removing the entry makes a second unload of the same name throw instead of
                // reusing a released handle.
                _sceneHandles.Remove(sceneName);
                return result;
            }

            throw new Exception($"Unable to unload {sceneName}. Please check it has been loaded before.");
        }
    }
}
