/*
 * A singleton component whose Start and Update are empty.
 */
using UnityEngine;

public class SingleChartboost : SingletonMonoBehaviour<SingleChartboost>
{
	void Start ()
	{
	}

	void Update()
	{
	}

}
