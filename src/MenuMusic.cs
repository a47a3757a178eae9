using UnityEngine;

/// <summary>
/// Plays the menus' music on this object's AudioSource while playMenuAudio is set.
/// </summary>
public class MenuMusic : MonoBehaviour
{
    /// <summary>
    /// The menus start with their music; a run turns it off and the return buttons turn it on.
    /// </summary>
    public static bool playMenuAudio = true;

    // Update is called once per frame
    void Update()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (playMenuAudio && !audioSource.isPlaying)
        {
            audioSource.Play();
        }
        else if (!playMenuAudio && audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }
}
