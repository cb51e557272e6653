// Stand-in for the AssetBundleManager sample (AssetBundles namespace): no bundles exist, so every load
// finishes at once as not found.
using System;
using System.Collections;

namespace AssetBundles
{
	public class AssetBundleLoadAssetOperation : IEnumerator
	{
		public readonly string error;

		public AssetBundleLoadAssetOperation(string error)
		{
			this.error = error;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
		}
	}

	public static class AssetBundleManager
	{
		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			return new AssetBundleLoadAssetOperation("No asset bundle '" + assetBundleName + "' with asset '" + assetName + "'");
		}
	}

	public static class Utility
	{
		public static string GetPlatformName()
		{
			return "Android";
		}
	}
}
