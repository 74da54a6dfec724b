/*
 * Checks synchronously whether Addressables has any resource location for a key or an asset
 * reference. It starts a location lookup, blocks until that finishes, reads the result and then
 * releases the handle, so each check leaves no handle open.
 */
using System.Collections.Generic;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

public static class AddressablesHelper
{
    public static bool Exists(AssetReference assetReference)
    {
        return Exists(assetReference.RuntimeKey);
    }

    public static bool Exists(object key)
    {
        var asyncOperation = GetExistsAsyncOperation(key);
        asyncOperation.WaitForCompletion();   //!: looks like there're no interfaces to determine resource is exists with async mode
        
        return CheckAndReleaseExistsAsyncOperation(asyncOperation);
    }

    private static AsyncOperationHandle<IList<IResourceLocation>> GetExistsAsyncOperation(object key)
    {
        return Addressables.LoadResourceLocationsAsync(key);
    }

    private static bool CheckAndReleaseExistsAsyncOperation(AsyncOperationHandle<IList<IResourceLocation>> asyncOperationHandle)
    {
        // A failed lookup and a successful lookup with zero locations both give false; the &&
        // keeps Result from being read unless the status is Succeeded.
        var result = asyncOperationHandle.Status == AsyncOperationStatus.Succeeded && asyncOperationHandle.Result.Count > 0;
        // Released before returning whether the key was found or not.
        Addressables.Release(asyncOperationHandle);
        
        return result;
    }
}
