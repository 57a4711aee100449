/*
 * Lets the player photograph or import a picture, frame it inside one of nine masks, and save the
 * masked result as a new target. StartState starts the camera coroutine and resets the mask and
 * import flag; UpdateState puts either the imported texture or the live webcam texture on the
 * preview plane each frame. Buttons switch between the snap and preview button groups, and
 * EasyTouch twist and pinch are enabled only while previewing. Confirm runs the capture coroutine,
 * which reads the centred screen area, blends it with the chosen mask, saves it as a PNG, records
 * the file name in the profile and returns to the gallery.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Security.Cryptography;

public class MainMenuCameraPlayPage : Page {
    public PageManager m_mgrPage;
    public Profile m_profile;

    /// <summary>
    /// When true and more than one camera exists, PlayCamera opens the second device instead of the
    /// first.
    /// </summary>
    private bool cameraSwitch = false;

    // UI
    public UIButton m_buttonBack;
    public UIButton m_buttonImport;
    public UIButton m_buttonSnapNow;
    public UIButton m_buttonSwitch;
    public UIButton m_buttonConfirm;
    public UIButton m_buttonRetake;
    public UIButton LeftButton;
    public UIButton RightButton;

    public GameObject m_SnapButtons;
    public GameObject m_PreviewButtons;

    public GameObject m_Plane;
    public GameObject m_PlaneMoviePlay;

    private WebCamTexture m_webcamTexture;

    /// <summary>
    /// Scale of the movie object at Init, restored on StartState and on retake to undo any pinch
    /// resizing.
    /// </summary>
    private float beginningX;
    private float beginningY;

    public GameObject m_Movie;
    public Material m_cover;
    /// <summary>
    /// The three arrays are indexed together by m_maskNum, which wraps within 0..8, so each must
    /// hold at least nine entries. Covers are shown while framing; channel and texture are used
    /// when combining.
    /// </summary>
    public Texture2D[] m_maskCovers = new Texture2D[9];
    public Texture2D[] m_maskChannel = new Texture2D[9];
    public Texture2D[] m_maskTextures = new Texture2D[9];

    private int m_maskNum = 0;

    public Camera camera;

    /// <summary>
    /// Set once an imported file exists; UpdateState shows the imported texture only when this is
    /// true and the texture has finished loading.
    /// </summary>
    private bool import = false;
    private Texture2D m_importTexture;

    protected override void Init() {
		base.Init ();
		m_objRoot.transform.localPosition = s_posPageInvisible;

        m_SnapButtons.SetActive(true);
        m_PreviewButtons.SetActive(false);

        // Link the GUI buttons to call the functions on this page.
        this.m_buttonBack.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonImport.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonSnapNow.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonSwitch.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonConfirm.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonRetake.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.LeftButton.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.RightButton.OnUIButttonClickedHandler += this.OnButtonClicked;

        beginningX = m_Movie.transform.localScale.x;
        beginningY = m_Movie.transform.localScale.y;
        // Twist and pinch stay off while snapping and are only turned on in preview mode.
        EasyTouch.SetEnableTwist(false);
        EasyTouch.SetEnablePinch(false);
	}


	public override void StartState() {
        base.StartState();
        import = false;
        m_maskNum = 0;
        // Every visit starts at mask 0 showing the live camera, even if the last visit ended on
        // another mask or an import.
        m_cover.mainTexture = m_maskCovers[m_maskNum];

        // Start the camera
        StartCoroutine(PlayCamera());
        m_Movie.transform.rotation = Quaternion.Euler(0, 0, 0); // video's rotation
        m_Movie.transform.localScale = new Vector3(beginningX, beginningY, 1); // initializes a 1 scale in the z axis.

        // Keep the z scale of the video plane positive
        Vector3 vecScale = m_PlaneMoviePlay.transform.localScale;
        if (vecScale.z < 0) {
            vecScale.z *= -1;
        }
        m_PlaneMoviePlay.transform.localScale = vecScale;

        m_objRoot.transform.localPosition = s_posPageVisible;
	}
    
    public override void UpdateState() {
        base.UpdateState();

        // if the image is imported.
        if (import && m_importTexture != null) {
            // Until the asynchronous load sets m_importTexture, the stopped webcam texture keeps
            // showing.
            m_PlaneMoviePlay.renderer.material.mainTexture = m_importTexture;
        } else {
            // otherwise
            m_PlaneMoviePlay.renderer.material.mainTexture = m_webcamTexture;
        }
    }


	public override void EndState() {
		base.EndState ();
		m_objRoot.transform.localPosition = s_posPageInvisible;
    }

    public void OnButtonClicked(UIButton aButton) {
        // When the Back Button has been pressed
        if (aButton == this.m_buttonBack) {
            this.m_webcamTexture.Stop();
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.GalleryPage);
        }
        if (aButton == this.m_buttonImport) {
            m_webcamTexture.Stop();
            // Removing before adding keeps exactly one subscription, however many times Import is
            // pressed.
            IMGManager.selectedEvent -= imageSelected;
            IMGManager.selectedEvent += imageSelected;
            // The chosen file arrives later through imageSelected.
            IMGPlugin.open();

            m_SnapButtons.SetActive(false);
            m_PreviewButtons.SetActive(true);

            EasyTouch.SetEnableTwist(true);
            EasyTouch.SetEnablePinch(true);
        }
        if (aButton == this.m_buttonSnapNow) {
            m_SnapButtons.SetActive(false);
            m_PreviewButtons.SetActive(true);

            EasyTouch.SetEnableTwist(true);
            EasyTouch.SetEnablePinch(true);
            // Pausing freezes the last webcam frame as the preview; retake resumes it with Play.
            m_webcamTexture.Pause();
        }
        if (aButton == this.m_buttonSwitch) {
            cameraSwitch = !cameraSwitch;
            // The old texture is stopped before PlayCamera creates a new one for the other device.
            m_webcamTexture.Stop();

            StartCoroutine(PlayCamera());
        }
        if (aButton == this.m_buttonRetake) {
            // Undoes any twist or pinch made while previewing.
            m_Movie.transform.rotation = Quaternion.Euler(0,0,0);
            m_Movie.transform.localScale = new Vector3(beginningX, beginningY, 1);
            m_SnapButtons.SetActive(true);
            m_PreviewButtons.SetActive(false);

            m_webcamTexture.Play();
            import = false;
            EasyTouch.SetEnableTwist(false);
            EasyTouch.SetEnablePinch(false);
         }
        if (aButton == this.m_buttonConfirm) {
            // The capture coroutine hides all buttons itself and leaves the page when done.
            StartCoroutine(getTexture2d());
            EasyTouch.SetEnableTwist(false);
            EasyTouch.SetEnablePinch(false);

        }
        if (aButton == LeftButton) {            
            // Example: at mask 0, Left gives -1, which wraps to 8; at 8, Right gives 9, which
            // wraps to 0.
            m_maskNum--;
            if (m_maskNum < 0) {
                m_maskNum = 8;
            }
            m_cover.mainTexture = m_maskCovers[m_maskNum];
        }
        if (aButton == RightButton) {
            m_maskNum++;
            if (m_maskNum > 8) {
                m_maskNum = 0;
            }
            m_cover.mainTexture = m_maskCovers[m_maskNum];
        }
    }

    IEnumerator PlayCamera()
    {
        // Start the camera
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            string deviceName;
            // Falls back to the first device when only one exists, so switching on a single-camera
            // device restarts that same camera.
            if (cameraSwitch && devices.Length > 1) {
                deviceName = devices[1].name;
            } else {
                deviceName = devices[0].name;
            }
            
            // webcamTexture's size, y axis size change it for quality.
            m_webcamTexture = new WebCamTexture(deviceName, 960, 640, 60);
            m_webcamTexture.Play();
        }

    }


    void OnDestroy() {
        // Unsubscribes from the static event so it does not call into a destroyed page.
        IMGManager.selectedEvent -= imageSelected;
    }

    private void imageSelected(string url)
    {
        Debug.Log("Load Photo from : " + url);
        if (File.Exists(url))
        {            
            // Cleared first so UpdateState shows the webcam texture, not an older import, until
            // the new file finishes loading.
            m_importTexture = null;
            StartCoroutine(getTexture2d(url));
            import = true;
        }
        else {
            Debug.Log("File does not exists: " + url);
            import = false;
        }
    }

    IEnumerator getTexture2d(string url)
    {
        // The path is loaded as a local file URL; the yield waits until reading finishes.
        WWW www = new WWW("file://" + url);
        
        yield return www;
        
        if (www.error != null)
        {
            Debug.Log("Load Photo Failed: " + www.error);
            import = false;
        }
        
        m_importTexture = www.texture;
        
        Debug.Log("Import Texture: " + www.texture);
    }

    IEnumerator getTexture2d()
    {
        // close buttons when capturing.
        m_SnapButtons.SetActive(false);
        // Hiding both groups before WaitForEndOfFrame keeps the buttons out of the pixels read
        // back.
        m_PreviewButtons.SetActive(false);

        // ReadPixels copies from the screen, so it has to run after the frame has rendered.
        yield return new WaitForEndOfFrame();

        Texture2D channel = m_maskChannel[m_maskNum];
        Texture2D mask = m_maskTextures[m_maskNum];

        // Get the size of mask.
        Texture2D background = new Texture2D(mask.width, mask.height, TextureFormat.RGB24, false);
        // Reads a mask-sized rectangle centred on the screen. Example: a 960x640 screen and a
        // 512x512 mask give the origin (224, 64).
        background.ReadPixels(new Rect((Screen.width - mask.width) / 2, (Screen.height - mask.height) / 2, mask.width, mask.height), 0, 0);
        background.Apply();

        yield return null;


        Texture2D texture = CombineTextures(background, channel, mask);
        string filename = SaveCustomTexture(texture);
        // Only the file name is stored in the profile; the gallery rebuilds the full path from the
        // platform folder.
        m_profile.addTarget(filename);
        // Neither texture is needed after saving, so both are destroyed to free their memory.
        Destroy(background);
        Destroy(texture);

        m_webcamTexture.Stop();
        StopCoroutine(PlayCamera());
        
        m_SnapButtons.SetActive(true);
        m_PreviewButtons.SetActive(false);
        m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.GalleryPage);
    }

    // Combine the mask file with the webcam, and apply mask's alpha channel
    Texture2D CombineTextures(Texture2D background, Texture2D channel, Texture2D overlay) {
        int width;
        int height;
        Texture2D texture;

        width = background.width;
        height = background.height;
        texture = new Texture2D(width, height, TextureFormat.ARGB32, false);


        for (int y = 0; y < overlay.width; y++) {
            for (int x = 0; x < overlay.height; x++) {
                Color overlayPixel;
                Color backgroundPixel;

                // Multiplying a Color by a float scales all four channels, so overlayPixel carries
                // colour times alpha, with alpha squared. Example: alpha 0.5 halves the colour and
                // gives alpha 0.25.
                overlayPixel = overlay.GetPixel(y, x) * overlay.GetPixel(y, x).a;

                // Where the channel texture is not fully transparent, the camera pixel is weighted
                // by 1 - overlayPixel.a (0.75 in the example). Where its alpha is exactly zero,
                // the background term is zero, leaving only the overlay.
                if (channel.GetPixel(y, x).a != 0) {
                    backgroundPixel = background.GetPixel(y, x) * (1-overlayPixel.a);
                } else {
                    backgroundPixel = background.GetPixel(y, x) * channel.GetPixel(y, x).a; // Gets the mask pixel
                }
                texture.SetPixel(y, x, (backgroundPixel + overlayPixel));
            }
        }
        
        // Apply uploads the SetPixel changes to the GPU so the texture shows them.
        texture.Apply();

        return texture;
    }

    string SaveCustomTexture(Texture2D texture) {
        string path = string.Empty;

        // Editor builds save into the project data folder and device builds into the persistent
        // data folder, the same choice the gallery makes when reading.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
            path = Application.dataPath;
        } else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            path = Application.persistentDataPath;
        }
        
        Debug.Log("Platform path is : " + path);

        byte[] bytes = texture.EncodeToPNG();

        System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
        // The name is the MD5 hex digest of the PNG bytes, so saving an identical image yields the
        // same name and overwrites the same file.
        byte[] hash = provider.ComputeHash(bytes);

        string filename = string.Empty;
        for (int i = 0; i < hash.Length; i++)
        {
            // Each byte becomes two hex digits, for example 10 gives "a", padded to "0a"; the 16
            // hash bytes give 32 characters.
            filename += Convert.ToString(hash[i], 16).PadLeft(2, '0');
        }
        filename = filename.PadLeft(32, '0');

        File.WriteAllBytes(path + "/" + filename, bytes);
        return filename;
    }
}
