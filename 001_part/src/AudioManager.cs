using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Audio manager class.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Clips load from Resources, so a name "Shot" resolves to "Resources/Audio/Shot".
    /// </summary>
    public static string AudioPath = "Audio/";
	
	/// <summary>
	/// Last volume set through SetMusicVolume; UnMuteMusic restores this value, and new music
	/// sources start at it.
	/// </summary>
	public static float VolumeMusic = 1;
	/// <summary>
	/// Last volume set through SetSoundVolume; UnMuteSound restores this value, and new sound
	/// sources start at it.
	/// </summary>
	public static float VolumeSound = 1;
	
	static AudioManager instance;
	public static AudioManager Instance
    {
        get
        {
            // Created on first use, so scenes need no AudioManager placed in them.
            if (!instance)
            {
                instance = new GameObject("AudioManager").AddComponent<AudioManager>();
            }
            return instance;
        }
    }
    
	   
    /// <summary>
    /// audioList and audioClip are parallel lists: the name at index i belongs to the clip at the
    /// same index.
    /// </summary>
    List<string> audioList = new List<string>();
    List<AudioClip> audioClip = new List<AudioClip>();
    
	/// <summary>
	/// Index in each list is the channel number; each channel is one AudioSource on this object.
	/// </summary>
	List<AudioSource> soundSource = new List<AudioSource>();
	List<AudioSource> musicSource = new List<AudioSource>();
	
    public void Awake()
    {
        // Keeps loaded clips and playing music alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void OnApplicationQuit()
    {
        // Stops Instance from returning the destroyed object during shutdown.
        instance = null;
    }
	
	/// <summary>
	/// Load the specified name.
	/// Make sure you put "/Resources" folder 
	/// to store audio file
	/// </summary>
	/// <param name="name">Name of audio file.</param>
    public static void Load(string name)
    {
        // Loading a name already in the list does nothing, so repeated calls are cheap.
        foreach(string audioName in Instance.audioList)
        {
            if(audioName == name)
                return;
        }
        AudioClip clip = Resources.Load(AudioPath+name) as AudioClip;
        // A missing file is logged and skipped; later plays of that name then do nothing.
        if(!clip)
        {
            Debug.LogError("AudioManager Error: Trying to Load audio that not exist.");
            return;
        }
        Instance.audioList.Add(name);
        Instance.audioClip.Add(clip);
    }
	
    public static void Load(string[] names)
    {
        foreach(string name in names)
        {
            Load(name);          
        }
    }
    
    public static void Clear()
    {
		// Sources are stopped before their clips are unloaded.
		StopMusic();
		StopSound();
		
        foreach(AudioClip clip in Instance.audioClip)
        {
            Resources.UnloadAsset(clip);      
        }        
            
        Instance.audioList.Clear();
        Instance.audioClip.Clear();    
    }
    /// <summary>
	/// Plays the sound.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
    public static void PlaySound(string name)
    {
		PlaySound(name,0,false,false);
    }
	
	/// <summary>
	/// Plays the sound on certain channel.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of sound to be played.</param>
	public static void PlaySound(string name, int channel)
    {
		PlaySound(name,channel,false,false);
    }
	
	/// <summary>
	/// Plays the sound on certain channel
	/// with specified overriding mode.
	/// If it's overriden, any sound playing at
	/// the same channel will be stoped.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of sound to be played.</param>
	/// <param name="isOverride">If set to <c>true</c>, 
	/// sound on the same channel will be stopped.</param>
	public static void PlaySound(string name, int channel, bool isOverride)
    {
		PlaySound(name,channel,isOverride,false);
    }
	
	/// <summary>
	/// Plays the sound on certain channel
	/// with specified overriding mode and loop mode.
	/// If it's overriden, any sound playing at
	/// the same channel will be stoped.
    /// If it's looping, the audio file will be repeated
    /// until stoped.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of sound to be played.</param>
	/// <param name="isOverride">If set to <c>true</c>, 
	/// sound on the same channel will be stopped.</param>
    /// <param name="isLoop">If set to <c>true</c>, 
    /// audio file will be repeated until stoped.</param>
    public static void PlaySound(string name, int channel, bool isOverride, bool isLoop)
	{
		Instance.playAudio(false, name, channel, isOverride, isLoop);
	}
	
	/// <summary>
	/// Plays the music.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	public static void PlayMusic(string name)
    {
		// Music defaults to overriding and looping on channel 0.
		PlayMusic(name,0,true,true);
    }
	
	/// <summary>
	/// Plays the music on certain channel.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of music to be played.</param>
	public static void PlayMusic(string name, int channel)
    {
		PlayMusic(name, channel, true, true);
    }
	
	/// <summary>
	/// Plays the music on certain channel
	/// with specified overriding mode.
	/// If it's overriden, any music playing at
	/// the same channel will be stoped.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of music to be played.</param>
	/// <param name="isOverride">If set to <c>true</c>, 
	/// music on the same channel will be stopped.</param>
	public static void PlayMusic(string name, int channel, bool isOverride)
    {
		PlayMusic(name, channel, isOverride, true);
    }
	
	/// <summary>
	/// Plays the music on certain channel
	/// with specified overriding mode and loop mode.
	/// If it's overriden, any music playing at
	/// the same channel will be stoped.
	/// </summary>
	/// <param name="name">Name of audio file.</param>
	/// <param name="channel">Channel of music to be played.</param>
	/// <param name="isOverride">If set to <c>true</c>, 
	/// music on the same channel will be stopped.</param>
    /// <param name="isLoop">If set to <c>true</c>, 
    /// audio file will be repeated until stoped.</param>
    public static void PlayMusic(string name, int channel, bool isOverride, bool isLoop)
	{
		Instance.playAudio(true, name, channel, isOverride, isLoop);
	}
	
	void playAudio(bool isMusic, string name, int channel, bool isOverride, bool isLoop)
    {
        // A name that was never loaded finds no match and plays nothing, without error.
        for(int i = 0; i < audioList.Count; i++)
        {
            if(audioList[i] == name)
            {
				List<AudioSource> sourceList;
				
				if(isMusic)
					sourceList = musicSource;
				else
					sourceList = soundSource;
					
				// Channels are created on demand: playing on channel 3 with none existing adds
				// sources 0 through 3.
				if(sourceList.Count > channel)
				{
					if(isOverride)
						sourceList[channel].Stop();
				}
				else
				{
					// Sources created while muted still get the stored volume, not zero.
					while(sourceList.Count <= channel)
					{
						//add audio source
						AudioSource audio = Instance.gameObject.AddComponent<AudioSource>();
						sourceList.Add(audio);
						
						//set volume
						if(isMusic)
			        		audio.volume = VolumeMusic;
						else
			        		audio.volume = VolumeSound;	
					}
				}
				
				// Non-looping sounds use PlayOneShot, so they overlap instead of replacing the
				// clip; isOverride only stops what the source is already playing.
				if(!isMusic && !isLoop)
				{
					sourceList[channel].PlayOneShot(audioClip[i]);
				}
				else
				{	
					//trying to play same file again
					if(sourceList[channel].clip == audioClip[i])
					{
						//if it's playing, don't do anything	
						if(sourceList[channel].isPlaying)
							return;
						
						//the audio is playing with loop mode and has stopped.
						sourceList[channel].loop = isLoop;
						sourceList[channel].Play();
					}
					else
					{
						sourceList[channel].clip = audioClip[i];
						sourceList[channel].loop = isLoop;
                        sourceList[channel].Play();
					}
                }
                return;
            }
        }
    }
    
	/// <summary>
	/// Stops all sound.
	/// </summary>
    public static void StopSound()
    {
    	foreach(AudioSource source in Instance.soundSource)
        {
			source.Stop();
		}
	}
	
	/// <summary>
	/// Stops the sound on ceratain channel.
	/// </summary>
	/// <param name="channel">Channel.</param>
	public static void StopSound(int channel)
    {
    	// Channels that were never created are ignored.
    	if(Instance.soundSource.Count > channel)
        {
			Instance.soundSource[channel].Stop();
		}
	}
	
	/// <summary>
	/// Sets the sound volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public static void SetSoundVolume(float volume)
    {
		VolumeSound = volume;
		Instance.setSoundVol(volume);
	}
	
	/// <summary>
	/// Mutes the sound.
	/// </summary>
	public static void MuteSound()
    {
		// Leaves VolumeSound unchanged so UnMuteSound can restore it.
		Instance.setSoundVol(0);
	} 
	
	/// <summary>
	/// Unmutes the sound.
	/// </summary>
	public static void UnMuteSound()
    {
		Instance.setSoundVol(VolumeSound);
	}
	
	void setSoundVol(float volume)
    {
    	foreach(AudioSource source in soundSource)
        {
			source.volume = volume;
		}
	}
	
	/// <summary>
	/// Stops the music.
	/// </summary>
	public static void StopMusic()
    {
    	foreach(AudioSource source in Instance.musicSource)
        {
			source.Stop();
		}
	}
	
	/// <summary>
	/// Stops the music on certain channel.
	/// </summary>
	/// <param name="channel">Channel.</param>
	public static void StopMusic(int channel)
    {
    	if(Instance.musicSource.Count > channel)
        {
			Instance.musicSource[channel].Stop();
		}
	}
	
	/// <summary>
	/// Sets the music volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public static void SetMusicVolume(float volume)
    {
		VolumeMusic = volume;
		Instance.setMusicVol(volume);
	}
	
	/// <summary>
	/// Mutes the music.
	/// </summary>
	public static void MuteMusic()
    {
		// Leaves VolumeMusic unchanged so UnMuteMusic can restore it.
		Instance.setMusicVol(0);
	} 
	
	/// <summary>
	/// Unmutes the music.
	/// </summary>
	public static void UnMuteMusic()
    {
		Instance.setMusicVol(VolumeMusic);
	}
	
	void setMusicVol(float volume)
    {
    	foreach(AudioSource source in musicSource)
        {
			source.volume = volume;
		}
	}
	
	/// <summary>
	/// Pauses the music.
	/// </summary>
	public static void PauseMusic()
    {
    	foreach(AudioSource source in Instance.musicSource)
        {
			source.Pause();
		}
	}
	
	/// <summary>
	/// Pauses the music on certain channel.
	/// </summary>
	/// <param name="channel">Channel.</param>
	public static void PauseMusic(int channel)
    {
    	if(Instance.musicSource.Count > channel)
        {
			Instance.musicSource[channel].Pause();
		}
	}
	
	/// <summary>
	/// Resumes the music.
	/// </summary>
	public static void ResumeMusic()
    {
    	foreach(AudioSource source in Instance.musicSource)
        {
			// Play also restarts stopped sources that still hold a clip, not only paused ones.
			source.Play();
		}
	}
	
	/// <summary>
	/// Resumes the music on certain channel.
	/// </summary>
	/// <param name="channel">Channel.</param>
	public static void ResumeMusic(int channel)
    {
    	if(Instance.musicSource.Count > channel)
        {
			Instance.musicSource[channel].Play();
		}
	}
}
