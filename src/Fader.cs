/*
 * A single scene-surviving object that runs queued steps in order, one step per frame. FadeIn and
 * FadeOut queue steps that move alpha toward 1 or 0, and LoadLevel queues a step that loads a
 * scene and finishes at once. Each of these returns the same Fader, so calls chain, and the order
 * of the calls is the order the steps run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
	public static Fader Instance
	{
		get
		{
			// The Fader is made on first use and marked kept, so PlayerLoop.NewScene does not drop
			// it and its queue survives a scene load.
			if (Fader.instance == null)
			{
				Fader.instance = new GameObject("Fader").AddComponent<Fader>();
				UnityEngine.Object.DontDestroyOnLoad(Fader.instance.gameObject);
			}
			return Fader.instance;
		}
	}

	public Fader FadeIn(float seconds)
	{
		this.langkah.Enqueue(() => this.fade(1f, seconds));
		return this;
	}

	public Fader LoadLevel(string scene)
	{
		this.langkah.Enqueue(delegate
		{
			SceneManager.LoadScene(scene);
			return true;
		});
		return this;
	}

	public Fader FadeOut(float seconds)
	{
		this.langkah.Enqueue(() => this.fade(0f, seconds));
		return this;
	}

	// Runs the queued steps one after another; a step stays first until it reports done.
	private void Update()
	{
		if (this.langkah.Count > 0 && this.langkah.Peek()())
		{
			this.langkah.Dequeue();
		}
	}

	private bool fade(float target, float seconds)
	{
		// With deltaTime 0.1 and seconds 1, alpha moves 0.1 per frame. Clamp pins any overshoot to
		// exactly 0 or 1, so the equality check below can succeed.
		this.alpha = Math.Clamp(this.alpha + Math.Sign(target - this.alpha) * Time.deltaTime / seconds, 0f, 1f);
		return this.alpha == target;
	}

	private static Fader instance;

	private readonly Queue<Func<bool>> langkah = new Queue<Func<bool>>();

	private float alpha;
}
