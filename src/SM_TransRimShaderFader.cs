/*
 * Each frame lowers the material's _AllPower linearly from startStr by speed×startStr per second,
 * so with 2 and 3 it reaches zero after a third of a second.
 */
using UnityEngine;

[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
{
    public float startStr;
    public float speed;
    private float timeGoes;
    private float currStr;
    public SM_TransRimShaderFader ()
    {
        startStr = 2f;
        speed = 3f;
    }
	
	public virtual void Update ()
    {
        timeGoes += Time.deltaTime * speed * startStr;
        currStr = startStr - timeGoes;
        renderer.material.SetFloat("_AllPower", currStr);
    }
}
