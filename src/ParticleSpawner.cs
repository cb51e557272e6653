/*
 * Spawns one effect from a list on start, rotating through the list across launches by keeping the
 * next index in PlayerPrefs.
 */
using UnityEngine;

public class ParticleSpawner : MonoBehaviour {

	public GameObject[] _particleSystems;
	public GameObject spawnedParticle;
    static int _pindex
    {
        get
        {
            return PlayerPrefs.GetInt("pindex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("pindex", value);
            PlayerPrefs.Save();
        }
    }

    void Start ()
    {
        SpawnEffect();
	}

    void SpawnEffect()
    {
            // The modulo keeps a saved index valid if the list has shrunk: index 4 with three
            // entries spawns entry 1.
            spawnedParticle = Instantiate(_particleSystems[_pindex % _particleSystems.Length]);
            // Advances and wraps the index: with three entries, 2 becomes Repeat(3, 3) = 0. The
            // setter saves it at once.
            _pindex = (int)Mathf.Repeat(_pindex + 1, _particleSystems.Length);
    }
	
}
