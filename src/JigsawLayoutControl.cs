/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class JigsawLayoutControl : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
