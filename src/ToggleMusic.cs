/*
 * Flips music between muted and on with each call, ignoring the value passed in. Muting zeroes
 * every AudioSource on MusiqueTransition's object, while unmuting restores only actualMusic, to
 * 0.5. VolumeOn flips even when MusiqueTransition is absent.
 */
using UnityEngine;
using UnityEngine.UI;
public class ToggleMusic : MonoBehaviour
{
    bool VolumeOn = true;
    public  void ToggleMusicFunction(bool value)
    {
        if(MusiqueTransition.SINGLETON!=null)
        {
            if(true==VolumeOn)
            {
                AudioSource[] Musics = MusiqueTransition.SINGLETON.GetComponents<AudioSource>();
                foreach(AudioSource M in Musics)
                {
                    M.volume = 0f;
                }
            }
            if(false==VolumeOn)
            {
                MusiqueTransition.SINGLETON.actualMusic.volume = 0.5f;
            }
        }
        if(true==VolumeOn)
        {
            VolumeOn = false;
        }
        else
        {
            VolumeOn = true;
        }
    }
}
