// Plain stand-in for the Unity engine and its Addressables package: only what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour { }
    public class SerializeField : Attribute { }
    /// <summary>
    /// Unity's ThreadPriority also has Low and BelowNormal; this stub has only these two.
    /// </summary>
    public enum ThreadPriority { Normal, High }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public class Scene { public string name; public bool isLoaded; }
}

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation { }
    public class ResourceLocation : IResourceLocation { }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }
    public class AsyncOperationHandle { }

    // Pending when made; the first wait or step does the work; a null result fails.
    public class AsyncOperationHandle<T> : AsyncOperationHandle, IEnumerator
    {
        private readonly Func<T> _work;
        public AsyncOperationHandle(Func<T> work) { _work = work; }
        public event Action<AsyncOperationHandle<T>> Completed;
        public AsyncOperationStatus Status { get; private set; }
        public T Result { get; private set; }
        public object Current => null;

        public void WaitForCompletion()
        {
            if (Status == AsyncOperationStatus.None)
            {
                Result = _work();
                Status = Result == null ? AsyncOperationStatus.Failed : AsyncOperationStatus.Succeeded;
                Completed?.Invoke(this);
            }
        }

        public bool MoveNext()
        {
            WaitForCompletion();
            return false;
        }

        public void Reset() { }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public class SceneInstance
    {
        public Scene Scene;

        public AsyncOperationHandle<Scene> ActivateAsync()
        {
            return new AsyncOperationHandle<Scene>(() => { Scene.isLoaded = true; return Scene; });
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public class AssetReference
    {
        public object RuntimeKey;
        public AssetReference(object key) { RuntimeKey = key; }
    }

    public static class Addressables
    {
        public static HashSet<object> Catalog = new();

        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key)
        {
            return new AsyncOperationHandle<IList<IResourceLocation>>(() =>
                Catalog.Contains(key) ? new[] { new ResourceLocation() } : new ResourceLocation[0]);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Addressables, where releasing drops the handle's
        /// reference count and can free its asset.
        /// </summary>
        public static void Release(AsyncOperationHandle handle) { }

        /// <summary>
        /// The mode is ignored here, whereas in Addressables a Single load unloads the other loaded
        /// scenes.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode mode, bool activateOnLoad)
        {
            var scene = new Scene { name = Path.GetFileNameWithoutExtension(key.ToString()), isLoaded = activateOnLoad };
            return new AsyncOperationHandle<SceneInstance>(() => Catalog.Contains(key) ? new SceneInstance { Scene = scene } : null);
        }

        /// <summary>
        /// autoReleaseHandle is ignored in this stub, while Addressables releases the handle once
        /// the unload completes.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle handle, bool autoReleaseHandle)
        {
            var sceneInstance = ((AsyncOperationHandle<SceneInstance>)handle).Result;
            return new AsyncOperationHandle<SceneInstance>(() => { sceneInstance.Scene.isLoaded = false; return sceneInstance; });
        }
    }
}
