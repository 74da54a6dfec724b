/*
 * Loads its configured scene through AddressablesScenesManager in Single mode and keeps the
 * handle. When the scene is loaded without activation, a coroutine can wait for the load and then
 * activate it.
 */
using System.Collections;
using Elmetra;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

public class LoadAddressableScene : MonoBehaviour
{
    [SerializeField] private string _sceneName;
    [SerializeField] private bool _activateOnLoad = true;
    private AsyncOperationHandle<SceneInstance> _sceneLoadOperation;

    public void LoadScene()
    {
        _sceneLoadOperation = AddressablesScenesManager.LoadSceneAsync(_sceneName, LoadSceneMode.Single, _activateOnLoad);
    }

    public AsyncOperationHandle<SceneInstance> GetSceneLoadOperation()
    {
        return _sceneLoadOperation;
    }

    public IEnumerator ActivateSceneAsync()
    {
        // LoadScene must run first so this handle is set before waiting on it.
        yield return _sceneLoadOperation;

        yield return _sceneLoadOperation.Result.ActivateAsync();
    }
}
