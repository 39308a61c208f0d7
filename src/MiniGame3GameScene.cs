/*
 * Runs one round of the falling-block game. OnEnable resets the state and starts a coroutine that
 * polls every 0.02 seconds and advances the active MiniGame3Shape once the accumulated time
 * reaches the current drop delay. When the piece stops falling, a new one spawns unless a
 * row-clear animation is pending; if the spawn fails, the loop ends and game over is reported to
 * MiniGame3UIManager. Buttons move, rotate or speed up the piece, and a mouse release stops side
 * auto-repeat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame3GameScene : MonoBehaviour
{
	public static MiniGame3GameScene instance;
	/// <summary>
	/// Lower-left corner of the gameplay matrix, set by setInitialPositionAndIndex.
	/// </summary>
	public static Vector3 initialPosition;

	public SpriteRenderer gameplayMatrix;
	private float depth;

	public GameObject[] colorBoxes;
	public Sprite[] spriteShapes;
	public static Vector2 initialIndex;
	public GameObject nextShape;

	public int currentLevel;
	public Text currentLevelText;

	public int currentScore;
	public Text currentScoreText;

	public int linesDeleted;
	public Text linesDeletedText;

	public Transform generatedObjects;

	public float _levelDelay;
	/// <summary>
	/// Current drop interval; it equals _levelDelay, except that it falls to 0.01 while the down
	/// button is held.
	/// </summary>
	public float _delay;

	public bool isGameOver;

	public AudioSource source;

	/// <summary>
	/// True while cleared rows animate; it blocks spawning so the grid shifts before the next piece
	/// appears.
	/// </summary>
	private bool shouldWaitToCompleteAnimation;

	private bool isDownButtonPressed;
	private bool isLeftButtonPressed;
	private bool isRightButtonPressed;

	private float _timeElapsed;
	private MiniGame3Shape shape;
	private Coroutine sideMoveCoroutine;

	void Start()
	{
		source = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		instance = this;

		shape = new MiniGame3Shape(nextShape);
		isGameOver = false;
		shouldWaitToCompleteAnimation = false;
		isDownButtonPressed = false;
		isLeftButtonPressed = false;
		isRightButtonPressed = false;
		_levelDelay = 1f;
		_timeElapsed = 0f;

		depth = -1;

		_delay = _levelDelay;

		setInitialPositionAndIndex();

		// With the starting 1 second delay, the piece drops after about 50 polls of 0.02 seconds.
		StartCoroutine(tick(0.02f));

		initializeLables();
	}

	void OnDisable()
	{
		shape = null;

		if (generatedObjects) {
			// Destroy only takes effect at the end of the frame, so counting up through the
			// children still reaches every one.
			for (int count = 0; count < generatedObjects.childCount ; count++)
				Destroy(generatedObjects.GetChild(count).gameObject);
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
			handleTouchEnd();
	}

	IEnumerator tick(float time)
	{
		while (!isGameOver) {
			yield return new WaitForSeconds(time);

			_timeElapsed += time;

			if (_timeElapsed >= _delay) {
				_timeElapsed = 0;

				// A false result from shape.tick is taken to mean the piece can fall no further.
				if (!shape.tick ()) {
					if (!shouldWaitToCompleteAnimation) {
						_delay = _levelDelay;

						// The while check sees isGameOver on its next pass, then the loop exits
						// and game over is shown.
						if (!shape.createNewShape())
							isGameOver = true;
					}
				}
			}
		}

		setHighScore();
		MiniGame3UIManager.instance.OnGameOver();
	}

	IEnumerator moveShapeOnSide(int side)
	{
		// Auto-repeat: after 0.3 seconds, if a side flag is still set, the piece moves again and a
		// new wait is scheduled.
		yield return new WaitForSeconds(0.3f);

		if (isLeftButtonPressed || isRightButtonPressed) {
			shape.moveShapeOnSide (side);
			sideMoveCoroutine = StartCoroutine (moveShapeOnSide (side));
		}
	}

	public void waitAndUpdateRows(float time)
	{
		// The flag is set before the wait so that tick spawns nothing until updateRows clears it.
		shouldWaitToCompleteAnimation = true;
		StartCoroutine(updateRows(time));
	}

	public IEnumerator updateRows(float time)
	{
		yield return new WaitForSeconds(time);

		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1)
			source.PlayOneShot(MiniGame3UIManager.instance.deleteRow);

		shape.shiftRowsToUpdatedValue();

		shouldWaitToCompleteAnimation = false;
	}

	public void OnButton_Left()
	{
		if (!MiniGame3UIManager.instance.pausePanel.activeSelf) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1)
				source.PlayOneShot(MiniGame3UIManager.instance.buttonSound);

			// Side 1 moves left and side 2 moves right, and the repeat coroutine uses the same
			// values.
			shape.moveShapeOnSide (MiniGame3Constants.side_left);
			isLeftButtonPressed = true;

			// A new press ends the previous auto-repeat, so only one runs, in the new direction.
			if (sideMoveCoroutine != null)
				StopCoroutine (sideMoveCoroutine);
			sideMoveCoroutine = StartCoroutine (moveShapeOnSide (MiniGame3Constants.side_left));
		}
	}

	public void OnButton_Right()
	{
		if (!MiniGame3UIManager.instance.pausePanel.activeSelf) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1)
				source.PlayOneShot(MiniGame3UIManager.instance.buttonSound);

			shape.moveShapeOnSide (MiniGame3Constants.side_right);
			isRightButtonPressed = true;

			if (sideMoveCoroutine != null)
				StopCoroutine (sideMoveCoroutine);
			sideMoveCoroutine = StartCoroutine (moveShapeOnSide (MiniGame3Constants.side_right));
		}
	}

	public void OnButton_Rotate()
	{
		if (!MiniGame3UIManager.instance.pausePanel.activeSelf) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1)
				source.PlayOneShot(MiniGame3UIManager.instance.buttonSound);

			rotate();
		}
	}

	public void OnButtonDown_PointerDown()
	{
		if (!MiniGame3UIManager.instance.pausePanel.activeSelf) {
			if (PlayerPrefs.GetInt("MiniGame3Sound") == 1)
				source.PlayOneShot(MiniGame3UIManager.instance.buttonSound);

			// Each 0.02 second poll now reaches the delay, so the piece drops on every poll.
			_delay = 0.01f;
		}
	}

	public void OnButtonDown_PointerUp()
	{
		if (!MiniGame3UIManager.instance.pausePanel.activeSelf) {
			_delay = _levelDelay;
		}
	}

	public int getHighScore()
	{
		// With no saved key, GetInt returns 0, so any positive score becomes the stored best.
		if (currentScore > PlayerPrefs.GetInt("MiniGame3HighScore"))
			PlayerPrefs.SetInt("MiniGame3HighScore", currentScore);

		if (PlayerPrefs.HasKey("MiniGame3HighScore"))
			return PlayerPrefs.GetInt("MiniGame3HighScore");

		return 0;
	}

	public void setHighScore()
	{

	}

	public void setInitialPositionAndIndex()
	{
		// Subtracts half the sprite's bounds from this object's position to reach the matrix's
		// lower-left corner.
		initialPosition.x = transform.localPosition.x - gameplayMatrix.bounds.size.x / 2;
		initialPosition.y = transform.localPosition.y - gameplayMatrix.bounds.size.y / 2;
		initialPosition.z = depth;
		
		initialIndex = new Vector2(5, 21);
	}

	private void handleTouchEnd()
	{
		if (isDownButtonPressed) {
			isDownButtonPressed = false;
			_delay = _levelDelay;
		}

		// Clearing both flags ends any running auto-repeat when its next wait finishes.
		isLeftButtonPressed = false;
		isRightButtonPressed = false;
	}

	private void initializeLables()
	{
		// Counters and their labels restart from level 1 and zero each time the component is
		// enabled.
		currentLevel = 1;
		currentLevelText.text = "1";
		currentScore = 0;
		currentScoreText.text = "0";
		linesDeleted = 0;
		linesDeletedText.text = "0";
	}

	private void rotate()
	{
		shape.rotate();
	}
}
