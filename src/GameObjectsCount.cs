/*
 * Shows on its GUIText how many active GameObjects are in the scene, searching all of them every
 * frame.
 */
using System;
using UnityEngine;

public class GameObjectsCount : MonoBehaviour
{
    private GUIText text;

    void Start()
    {
        text = GetComponent<GUIText>();
    }

    void Update()
    {
        text.text = FindObjectsOfType(typeof(GameObject)).Length.ToString();
    }
}
