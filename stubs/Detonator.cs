// Stand-in for the Detonator explosion plug-in, an effect renderer: Explode prints that the object exploded.
using System;
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public void Explode()
	{
		Console.WriteLine(gameObject.name + " explodes");
	}
}

public class DetonatorSparks : MonoBehaviour
{
	public float size;
	public float duration;
	public Material sparksMaterial;
}
