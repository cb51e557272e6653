// Stand-in for UnityEngine.AssetBundle: no bundles exist here, so a bundle file loads as null, as Unity answers a file it can't read.
namespace UnityEngine
{
	public class AssetBundleManifest : Object { }

	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return null; }
		public Object LoadAsset(string name) { return null; }
		public AssetBundleRequest LoadAssetAsync<T>(string name)
		{
			var request = new AssetBundleRequest();
			request.Finish();
			return request;
		}
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
