// Stand-in for the native sound library that SoundManager drives: it keeps the banks, sounds, volumes,
// pitches and pause states it is told, and plays nothing.
using System;
using System.Collections.Generic;

public static class SdLibAPI
{
	public class Sound
	{
		public int Bank, Index, Id;
		public float Volume = 1f, Pitch = 1f;
		public bool Playing, Paused;
	}

	public static bool Created, Suspended;
	public static IntPtr AssetManager;
	public static readonly Dictionary<int, IntPtr> Banks = new Dictionary<int, IntPtr>();
	public static readonly Dictionary<int, Sound> Sounds = new Dictionary<int, Sound>();
	static int lastBank, lastSound;

	public static int SdSoundSystem_Create(string param) { Created = true; return 0; }
	public static void SdSoundSystem_SetAssetManagerFromJava(IntPtr assetManager) { AssetManager = assetManager; }
	public static void SdSoundSystem_Release() { Created = false; Banks.Clear(); Sounds.Clear(); }
	public static void SdSoundSystem_Suspend() { Suspended = true; }
	public static void SdSoundSystem_Resume() { Suspended = false; }

	/// <summary>Registers a bank and returns its id (from 1), or -1 for no data.</summary>
	public static int SdSoundSystem_AddData(IntPtr data)
	{
		if (data == IntPtr.Zero) return -1;
		Banks[++lastBank] = data;
		return lastBank;
	}

	public static void SdSoundSystem_RemoveData(int bankId)
	{
		Banks.Remove(bankId);
		List<int> gone = new List<int>();
		foreach (Sound s in Sounds.Values) if (s.Bank == bankId) gone.Add(s.Id);
		foreach (int id in gone) Sounds.Remove(id);
	}

	/// <summary>Returns the new sound's id (from 1), or 0 when the bank is unknown.</summary>
	public static int SdSoundSystem_CreateSound(int bankId, int soundIndex)
	{
		if (!Banks.ContainsKey(bankId)) return 0;
		Sound s = new Sound { Bank = bankId, Index = soundIndex, Id = ++lastSound };
		Sounds[s.Id] = s;
		return s.Id;
	}

	public static void SdSoundSystem_SoundCtrl_Start(int soundId, int transTimeMSec) { Sound s; if (Sounds.TryGetValue(soundId, out s)) s.Playing = true; }
	public static void SdSoundSystem_SoundCtrl_Stop(int soundId, int transTimeMSec) { Sounds.Remove(soundId); }
	public static int SdSoundSystem_SoundCtrl_IsExist(int soundId) { return Sounds.ContainsKey(soundId) ? 1 : 0; }
	public static void SdSoundSystem_SoundCtrl_SetPause(int soundId, int pause, int transTimeMSec) { Sound s; if (Sounds.TryGetValue(soundId, out s)) s.Paused = pause != 0; }
	public static void SdSoundSystem_SoundCtrl_SetVolume(int soundId, float volume, int transTimeMSec) { Sound s; if (Sounds.TryGetValue(soundId, out s)) s.Volume = volume; }
	public static void SdSoundSystem_SoundCtrl_SetPitch(int soundId, float pitch, int transTimeMSec) { Sound s; if (Sounds.TryGetValue(soundId, out s)) s.Pitch = pitch; }
	public static float SdSoundSystem_SoundCtrl_GetVolume(int soundId) { Sound s; return Sounds.TryGetValue(soundId, out s) ? s.Volume : 0f; }
}
