/*
 * Wraps two Core Audio COM interfaces in managed types: one reads and sets a session's master
 * volume and mute state, the other holds an endpoint's volume step position and step count. Each
 * COM call returns an HRESULT that Marshal.ThrowExceptionForHR turns into an exception, so
 * failures surface as .NET exceptions rather than return codes. Both constructors are internal, so
 * instances are only created inside the assembly from interfaces obtained elsewhere.
 */
namespace CoreAudioApi
{
  using CoreAudioApi.Interfaces;
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public class SimpleAudioVolume
  {
    /// <summary>
    /// LicenseManager.Validate runs once, before the type is first used; if it throws, every later
    /// use of the type fails with a TypeInitializationException.
    /// </summary>
    static SimpleAudioVolume( ) => LicenseManager.Validate( typeof( SimpleAudioVolume ));
    private ISimpleAudioVolume realSimpleVolume;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SimpleAudioVolume(ISimpleAudioVolume realSimpleVolume)
    {
      Protection.Runtime.Initialize();
      this.realSimpleVolume = realSimpleVolume;
    }
    public float MasterVolume
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        float result;
        Marshal.ThrowExceptionForHR(this.realSimpleVolume.GetMasterVolume(out result));
        return result;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        Guid eventContext = Guid.Empty;
        Marshal.ThrowExceptionForHR(this.realSimpleVolume.SetMasterVolume(value, ref eventContext));
      }
    }
    public bool Mute
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        bool result;
        Marshal.ThrowExceptionForHR(this.realSimpleVolume.GetMute(out result));
        return result;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        Guid eventContext = Guid.Empty;
        Marshal.ThrowExceptionForHR(this.realSimpleVolume.SetMute(value, ref eventContext));
      }
    }
  }
  [LicenseProvider(typeof(Protection.LicenseProvider))]
  public class AudioEndpointVolumeStepInformation
  {
    static AudioEndpointVolumeStepInformation( ) => LicenseManager.Validate( typeof( AudioEndpointVolumeStepInformation ));
    private UInt32 step;
    private UInt32 stepCount;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal AudioEndpointVolumeStepInformation(IAudioEndpointVolume parent)
    {
      Protection.Runtime.Initialize();
      // Step and count are read only once, here, so later changes to the endpoint volume are not
      // reflected and a new instance is needed to see the current step.
      Marshal.ThrowExceptionForHR(parent.GetVolumeStepInfo(out step, out stepCount));
    }
    public UInt32 Step
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return step;
      }
    }
    public UInt32 StepCount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return stepCount;
      }
    }
  }
}
