/*
 * Follows one of the two players with the main camera in LateUpdate, switching target when the
 * toggle-camera key or button is pressed. Each frame it checks whether the player lies
 * horizontally inside any object tagged CameraZoomOUT, and eases the orthographic size toward
 * cameraZoomOutValue or cameraZoomInValue. Awake collects the players and zoom areas once, so
 * objects created later are not tracked.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioManager))]
[RequireComponent(typeof(PlaylistManager))]

public class MoveCamera : MonoBehaviour
{
    private GameObject playerMindy;
    private GameObject playerToby;
    public string area = "";
    public Vector3 offset;
    public float offsetMinusLimit;
    public float offsetPlusLimit;
    public float offsetcounter;
    public AudioSource firstAudioSource;
    private AudioManager audiomanager;
    private PlaylistManager playlistmanager;
    public string focustarget;
    
    private float cameraSizeChanger = 7.5f;

    public static bool PlayerExists;

    public bool zoomOutIsTrue;
    private GameObject[] zoomOutArea;


    private Camera cam;
    private KeyMapping keyMap;
    public float cameraZoomOutValue;
    public float cameraZoomInValue;

    public Vector3 playerPosition;
    

    //variable Deklaration für Enummeration
    public enum CameraState { FollowMindy, FollowToby }
    /// <summary>
    /// Starts as FollowMindy, the first enum value.
    /// </summary>
    CameraState camerastate;

    void Awake()
    {
        keyMap = GetComponent<KeyMapping>();
        keyMap.LoadKeys();
        playerMindy = GameObject.Find("Mindy");
        playerToby = GameObject.Find("Toby");
        audiomanager = GetComponent<AudioManager>();
        playlistmanager = GetComponent<PlaylistManager>();
        cam = GetComponent<Camera>();
        zoomOutArea = GameObject.FindGameObjectsWithTag("CameraZoomOUT");
        // Builds the level's original and cave playlists
        playlistmanager.PlayListInit();

    }

    void LateUpdate()
    {
        switch (camerastate)
        {
            case CameraState.FollowMindy:
                CameraMove(playerMindy);
                focustarget = "Mindy";
                break;
            case CameraState.FollowToby:
                CameraMove(playerToby);
                focustarget = "Toby";
                break;
            default: break;
        }
    }

    private void CameraMove(GameObject player)
    {
        zoomOutIsTrue = false;
        foreach (GameObject zoomOut in zoomOutArea)
        {
            // playerPosition is still the one from the previous frame, since it is set further
            // down. An area spans its centre x plus or minus half its world width; centre 10 and
            // scale 4 give 8 to 12. Only x is compared.
            if (playerPosition.x > zoomOut.transform.position.x - zoomOut.transform.lossyScale.x / 2)
            {
                if (playerPosition.x < zoomOut.transform.position.x + zoomOut.transform.lossyScale.x/2)
                {
                    zoomOutIsTrue = true;
                }
            }
        }

        
        if (zoomOutIsTrue)
        {
            // The size is applied before it is stepped, so it lags one frame. The 0.03 step is per
            // frame, not per second: going from 7.5 to past 10 takes about 84 frames.
            cam.orthographicSize = cameraSizeChanger;
            if (cameraSizeChanger <= cameraZoomOutValue)
            {
                cameraSizeChanger = cameraSizeChanger + 0.03f;
            }
        }
        else
        {
            cam.orthographicSize = cameraSizeChanger;
            if (cameraSizeChanger >= cameraZoomInValue)
            {
                cameraSizeChanger = cameraSizeChanger - 0.03f;
            }
        }

        //Toggle camera focus
        if ((Input.GetKeyDown(keyMap.toggleCamera) || Input.GetButtonDown("ToggleCamera")))
        {
            // Toggling changes only the state, so this frame still moves toward the old player.
            if (camerastate == CameraState.FollowMindy)
            {
                camerastate = CameraState.FollowToby;
            }
            else if (camerastate == CameraState.FollowToby)
            {
                camerastate = CameraState.FollowMindy;
            }
        }

        // Only y and z get the offset, so x follows the player exactly.
        playerPosition = new Vector3(player.transform.position.x,player.transform.position.y + offset.y,player.transform.position.z + offset.z);

        // MoveTowards moves at most 1 unit per frame, so a large jump is caught up over several
        // frames.
        transform.position = Vector3.MoveTowards(transform.position,playerPosition,1.0f);
        
    }

    public void ChangeBackgroundMusic(List<AudioClip> musicList, float musicVolume)
    {
        audiomanager.PlayMusic(firstAudioSource,musicList,musicVolume);
    }
}
