/*
 * Drives the colouring screen's panels. It shows and hides the eyedropper and the brush-size panel
 * in response to static events from the game controller and input manager. It also switches
 * between the drawing canvas and the colour picker. Opening the picker saves the camera's size and
 * position, moves it to a fixed view and disables input, and closing restores them. Escape closes
 * the picker if it is open and otherwise shows the exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public GameObject canvas;

    public GameObject eyedropper;
    public GameObject brushSizeSlider;
    public GameObject brushSizePanel;
    public GameObject exitDialog;
    public GameObject colorPicker;

    private Painter painter;
    private ColoringBookInputManager inputManager;

    private float tempCamSize = 600f;
    private Vector3 tempCamPos = Vector3.zero;

    /// <summary>
    /// Handlers are attached on enable and removed on disable so the static events never call into
    /// a disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        ColoringBookGameController.EyedropperEnter += ShowEyedropper;
        ColoringBookGameController.EyedropperExit += HideEyedropper;
        ColoringBookGameController.BrushEnter += ShowBrushSizePanel;
        ColoringBookGameController.BrushExit += HideBrushSizePanel;
        ColoringBookInputManager.OnPressedBrush += HideBrushSizePanel;
    }

    void OnDisable()
    {
        ColoringBookGameController.EyedropperEnter -= ShowEyedropper;
        ColoringBookGameController.EyedropperExit -= HideEyedropper;
        ColoringBookGameController.BrushEnter -= ShowBrushSizePanel;
        ColoringBookGameController.BrushExit -= HideBrushSizePanel;
        ColoringBookInputManager.OnPressedBrush -= HideBrushSizePanel;
    }

	// Use this for initialization
	void Start () {
        painter = GameObject.FindGameObjectWithTag("Painter").GetComponent<Painter>();
        brushSizeSlider.GetComponent<Slider>().value = painter.startBrushSize;
        inputManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ColoringBookInputManager>();
        // Seeds the saved camera view so that, if the picker is already active, the first toggle
        // restores the scene's own view.
        tempCamSize = Camera.main.orthographicSize;
        tempCamPos = Camera.main.transform.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackPressed();
        }
    }

    public void ColorPickerToggle()
    {
		ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint);
        // The picker's current visibility decides the direction, so repeated calls alternate
        // between opening and closing.
        bool on = colorPicker.activeInHierarchy;
        if (on)
        {
            inputManager.enabled = true;
            inputManager.SetClickedUI(false);
            colorPicker.SetActive(false);
            canvas.SetActive(true);
            Camera.main.orthographicSize = tempCamSize;
            Camera.main.transform.position = tempCamPos;

        }
        else
        {
            // The view is saved just before opening, so zoom and pan made while painting survive a
            // round trip through the picker.
            tempCamSize = Camera.main.orthographicSize;
            tempCamPos = Camera.main.transform.position;

            colorPicker.SetActive(true);
            canvas.SetActive(false);
            Camera.main.orthographicSize = 600f;
            Camera.main.transform.position = new Vector3(0f, 0f, -3f);
            // Input handling stays disabled until the picker is closed again.
            inputManager.enabled = false;
        }
    }

    public void BackPressed()
    {
        ColoringBookAudioManager.instance.PlaySound(ColoringBookAudioManager.instance.hint);
        if (colorPicker.activeInHierarchy)
        {
            ColorPickerToggle();
        }
        else
        {
            ShowExitDialog();
        }
    }

    public void ShowExitDialog()
    {
        exitDialog.SetActive(true);
    }

    public void HideExitDialog()
    {
        exitDialog.SetActive(false);
    }

    void ShowEyedropper()
    {
        eyedropper.SetActive(true);
    }

    void HideEyedropper()
    {
        eyedropper.SetActive(false);
    }

    void ShowBrushSizeSlider()
    {
        brushSizeSlider.SetActive(true);
    }

    void HideBrushSizeSlider()
    {
        brushSizeSlider.SetActive(false);
    }

    void ShowBrushSizePanel()
    {
        brushSizePanel.SetActive(true);
    }

    public void HideBrushSizePanel()
    {
        brushSizePanel.SetActive(false);
    }
}
