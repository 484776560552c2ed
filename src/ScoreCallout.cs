using UnityEngine;
using System.Collections;

/// <summary>
/// The display on the pooled "ScoreCallout" prefab. It shows a score or a callout's text, then
/// goes back to the pool after displayTime seconds.
/// </summary>
[System.Serializable]
public class ScoreCallout : MonoBehaviour
{
	public float displayTime = 1;
	
	public virtual void Display(object value)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = value.ToString();
		print("Callout: " + value);
		StartCoroutine(Hide());
	}
	
	public virtual IEnumerator Hide()
	{
		yield return new WaitForSeconds(displayTime);
		ObjectPool.instance.PoolObject(gameObject);
	}
}
