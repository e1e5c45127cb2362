// Stand-in for the haptics plugin (a device, not rebuilt): a vibration is written to the console.
using System;
using UnityEngine;

public class HapticFeedback : MonoBehaviour
{
    public void DoLightImapactHaptic() => Console.WriteLine("Haptic: light impact");
}
