// Stand-in for UnityEngine.AssetBundle: a bundle file that exists loads; its asset "AssetBundleManifest" is a manifest
// (empty: no caller reads one), any other name gives the asset the host registered under that name, as Resources does.
namespace UnityEngine
{
	public class AssetBundleManifest : Object { }

	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle() : null; }
		public Object LoadAsset(string name) { return name == "AssetBundleManifest" ? new AssetBundleManifest() : EngineHost.Asset(name); }
		public AssetBundleRequest LoadAssetAsync<T>(string name)
		{
			Object asset = LoadAsset(name);
			var request = new AssetBundleRequest { asset = asset is T ? asset : null };
			request.Finish();
			return request;
		}
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
