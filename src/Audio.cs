/*
 * Plays game audio through three separate sources: looping background music, and one-shot clips on
 * a "player" source and a "paper" source, each with its own clip list. Background music starts as
 * soon as the component starts. Each play call cuts off its own source before starting the new
 * clip, so the two one-shot channels never overlap with themselves but can sound together.
 */
using UnityEngine;
using System.Collections.Generic;

public class Audio : MonoBehaviour { 
	public AudioSource au_back;
	public AudioSource au_paper;
	public AudioSource au_player;

	public List<AudioClip> ml_clips = new List<AudioClip>();
	public List<AudioClip> ml_clips_paper = new List<AudioClip>();

	/// <summary>
	/// Fixed clip indexes meant to be passed as _track.
	/// </summary>
	public const int clip_click_buttonMainMenu = 0;
	public const int clip_choose_map = 1;
	public const int clip_go_game = 2;
	public const int clip_applause = 3;


	void Start () { 
		f_startBGMusic();
	}

	void Update(){}

	public void f_startBGMusic () { 
		au_back.volume = 0.7f;
		au_back.Play ();
	}

	public void f_stopBGMusic () {
		au_back.volume = 0.0f;
		au_back.Stop ();
	}

	/// <summary>
	/// Stopping first cuts off whatever is still sounding on this source. _track indexes ml_clips,
	/// so a value outside 0 to Count - 1 throws ArgumentOutOfRangeException.
	/// </summary>
	public void f_playMusic(int _track) {
		au_player.volume = 0.0f;
		au_player.Stop ();

		au_player.volume = 1f;
		au_player.PlayOneShot (ml_clips [_track]);
	}

	public void f_stopMusic() {
		au_player.volume = 0.0f;
		au_player.Stop ();
	}

	/// <summary>
	/// Same stop-then-play pattern as f_playMusic, but on au_paper with indexes into
	/// ml_clips_paper.
	/// </summary>
	public void f_playMusicPaper(int _track) {
		au_paper.volume = 0.0f;
		au_paper.Stop ();

		au_paper.volume = 1f;
		au_paper.PlayOneShot (ml_clips_paper [_track]);
	}

	public void f_stopMusicPaper () {
		au_paper.volume = 0.0f;
		au_paper.Stop ();
	}
}
