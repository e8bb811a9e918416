/*
 * Starts the particle emitter and scatters ray images at even angles around the center.
 */
using UnityEngine;
using ParticlePlayground;

public class RayEffect : MonoBehaviour {

	public GameObject rayPrefab;
	public PlaygroundParticlesC particles;

	public int rayCount = 20;

	void Start ()
	{
	}

	public void EmitRay(){
		particles.emit = true;
		for(int loop = 0; loop < rayCount; loop++){
			//指定した確率でレイインスタンスを作る
			if(Random.Range(0, 100) > 90){
				GameObject rayUI = (GameObject)Instantiate(rayPrefab, new Vector3(0,0,0), Quaternion.identity);
				rayUI.transform.SetParent(this.transform, false);
				rayUI.transform.localScale = Vector2.one * 1.5f;
				rayUI.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, loop * 360f / rayCount);
			}
		}
	}
}
