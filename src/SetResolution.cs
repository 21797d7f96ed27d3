/*
 * Requests a 514 by 514 windowed resolution in Awake, then stores height divided by width in
 * Start.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SetResolution : MonoBehaviour
{
    float aspectRatio;
    private void Awake()
    {
        Screen.SetResolution(514, 514, false);
    }
    void Start()
    {
        aspectRatio = (float)Screen.height / Screen.width;
    }
}
