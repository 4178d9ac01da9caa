/*
 * Destroys its own GameObject fadeDelay seconds after Awake, using a coroutine; nothing visual
 * fades here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class FadeOut : MonoBehaviour {
    public float fadeDelay = 2f;

    void Awake(){
        StartCoroutine( FadeOutEffect() );
    }

    void Update(){
        // left empty because we don't need it
    }

    IEnumerator FadeOutEffect(){
        yield return new WaitForSeconds( fadeDelay );
        Destroy( gameObject );
    }
}
