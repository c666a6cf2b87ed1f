/*
 * Wraps one channel of an IAudioEndpointVolume, passing its fixed channel number to each get and
 * set call, and turns a failing HRESULT into an exception with Marshal.ThrowExceptionForHR.
 */
using System;
using System.Runtime.InteropServices;
using CoreAudioApi.Interfaces;

namespace CoreAudioApi            
{
	
public class AudioEndpointVolumeChannel
    {		
		private uint channelNumber;
		private IAudioEndpointVolume parent;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal AudioEndpointVolumeChannel(IAudioEndpointVolume parent,int channel)
		{
			// No range check is made here, so a bad index only fails when a level is read or
			// written.
			this.channelNumber = (uint)channel;
			this.parent = parent;
		}        
        
/// <summary>
/// Level in decibels, as the Core Audio volume interface defines it.
/// </summary>
public float VolumeLevel
		{ 
			get
			{
				float pfLevelDB;
				Marshal.ThrowExceptionForHR(parent.GetChannelVolumeLevel( channelNumber, out pfLevelDB));
				return pfLevelDB;
			}
			set
			{
				Marshal.ThrowExceptionForHR(parent.SetChannelVolumeLevel(channelNumber,value,Guid.Empty));
			}
		}
        
/// <summary>
/// Normalized level, from 0.0 for silence to 1.0 for full volume.
/// </summary>
public float VolumeLevelScalar
		{ 
			get
			{
				float pfLevelDB;
				Marshal.ThrowExceptionForHR(parent.GetChannelVolumeLevelScalar( channelNumber, out pfLevelDB));
				return pfLevelDB;
			}
			set
			{
				Marshal.ThrowExceptionForHR(parent.SetChannelVolumeLevelScalar(channelNumber,value,Guid.Empty));
			}
		}
		
	}
}
