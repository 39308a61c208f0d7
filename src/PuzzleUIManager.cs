/*
 * Runs the puzzle picker and in-game panels. Start records each piece's home position, hides every
 * puzzle, shuffles, and refreshes lock and solved markers from PlayerPrefs. Picking an image shows
 * that puzzle, sizes its collider grid through puzzleGameManager and shuffles again; going back
 * restores home positions. Closing starts an async load of the living room whose progress OnGUI
 * shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PuzzleUIManager : MonoBehaviour
{
	public static PuzzleUIManager instance;

	public GameObject LoadingRaycaster;

	public GameObject panelPickImage;
	public GameObject panelInGameUI;
	public GameObject[] Puzzle;
	public PuzzleGameManager puzzleGameManager;
	public Image[] imagePuzzles;
	public Sprite[] spriteColorPuzzle;
	private AsyncOperation async;
	private List<Vector3> positions;

	private void Start()
	{
		instance = this;
		foreach(GameObject puzzleGo in Puzzle)
		{
			var puzzlePieceArray = puzzleGo.GetComponentsInChildren<PuzzlePiece>();
			foreach (var puzzlePiece in puzzlePieceArray)
			{
				// Home positions are recorded before any shuffle, so ResetPosition in
				// OnButton_BackFromGame returns pieces to their solved places.
				puzzlePiece.SetOriginalPosition();
			}

			puzzleGo.SetActive(false);
		}

		ScramblePosition();
		UnlockPuzzles();
	}

	public void UnlockPuzzles()
	{
		// Puzzle 0 is always unlocked; keys are the constant with the index appended.
		PlayerPrefs.SetInt(Constants.PUZZLE_UNLOCKED + 0, 1);
		// Each image expects a Button on its parent, a lock overlay as child 0 and a solved marker
		// as child 1; spriteColorPuzzle is indexed the same way.
		for (int i = 0; i < imagePuzzles.Length; i++)
		{
			if (PlayerPrefs.GetInt(Constants.PUZZLE_UNLOCKED + i,0) == 1)
			{
				imagePuzzles[i].transform.parent.GetComponent<Button>().interactable = true;
				imagePuzzles[i].transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				imagePuzzles[i].transform.parent.GetComponent<Button>().interactable = false;
				imagePuzzles[i].transform.GetChild(0).gameObject.SetActive(true);
			}

			//puzzleSolved
			if (PlayerPrefs.GetInt(Constants.PUZZLE_SOLVED + i, 0)==1)
			{
				imagePuzzles[i].transform.GetChild(1).gameObject.SetActive(true);
				imagePuzzles[i].sprite = spriteColorPuzzle[i];
            }
			else
			{
				imagePuzzles[i].transform.GetChild(1).gameObject.SetActive(false);
            }
		}
	}

	/// <summary>
	/// for each button from the UI you have to pass the parameters here
	/// </summary>
	/// <param name="numberOfImage"></param>
	public void OnButton_PickImage(int numberOfImage)
	{
		foreach (GameObject puzzleGo in Puzzle)
		{
			puzzleGo.SetActive(false);
		}
		Puzzle[numberOfImage].SetActive(true);
		panelPickImage.SetActive(false);
		panelInGameUI.SetActive(true);

		var rows = 1;
		var cols = 1;
		// Two images share each grid size, growing from 2x2 to 6x6; for example image 8 gives 4
		// rows by 5 columns. Indices outside 0-15 keep 1x1.
		switch (numberOfImage)
		{
			case 0: rows = 2; cols = 2; break;
			case 1: rows = 2; cols = 2; break;
			case 2: rows = 2; cols = 3; break;
			case 3: rows = 2; cols = 3; break;
			case 4: rows = 2; cols = 4; break;
			case 5: rows = 2; cols = 4; break;
			case 6: rows = 4; cols = 4; break;
			case 7: rows = 4; cols = 4; break;
			case 8: rows = 4; cols = 5; break;
			case 9: rows = 4; cols = 5; break;
			case 10: rows = 5; cols = 5; break;
			case 11: rows = 5; cols = 5; break;
			case 12: rows = 5; cols = 6; break;
			case 13: rows = 5; cols = 6; break;
			case 14: rows = 6; cols = 6; break;
			case 15: rows = 6; cols = 6; break;
		}

		puzzleGameManager.GenerateColliders(rows, cols, numberOfImage);

		ScramblePosition();//here i scramble all the images when the game is played for representaion purposes.
	}

	public void OnButton_ClosePuzzle()
	{
		async = SceneManager.LoadSceneAsync(Constants.LIVINGROOM);//scene load//async load
		Loading();
	}

	private IEnumerator Loading()
	{
		yield return async;
	}

	private void OnGUI()
	{
		// OnGUI runs on every GUI event, so once a load starts the canvas stays shown; a progress
		// of 0.45 fills the bar to 0.45 and shows "45%".
		if (async != null)
		{
			LoadingRaycaster.GetComponent<Canvas>().enabled = true;
			LoadingRaycaster.transform.GetChild(0).GetChild(0).GetComponent<Image>().fillAmount = async.progress;
			LoadingRaycaster.GetComponentInChildren<Text>().text = string.Format("{0:N0}%", (async.progress * 100));
		}
	}

	public void OnButton_BackFromGame()
	{
		foreach (GameObject puzzleGo in Puzzle)
		{
			var puzzlePieceArray = puzzleGo.GetComponentsInChildren<PuzzlePiece>();
			foreach (var puzzlePiece in puzzlePieceArray)
			{
				puzzlePiece.ResetPosition();
			}

			puzzleGo.SetActive(false);
		}
		panelInGameUI.SetActive(false);
		panelPickImage.SetActive(true);
	}

	private void ScramblePosition()
	{
		// Shuffles pieces only among their own puzzle's positions: each piece takes a random
		// remaining slot, which is then removed, so no two pieces share one and the list is empty
		// again after each puzzle. GetComponentsInChildren skips inactive objects by default, so
		// only active puzzles are shuffled.
		positions = new List<Vector3>();

		foreach (GameObject puzzleGo in Puzzle)
		{
			var puzzlePieceArray = puzzleGo.GetComponentsInChildren<PuzzlePiece>();
			foreach (var puzzlePiece in puzzlePieceArray)
			{
				positions.Add(puzzlePiece.transform.position);
			}//coded to position all the puzzle pieces all over the screen

			foreach (var puzzlePiece in puzzlePieceArray)
			{
				// Range with int arguments excludes the upper bound, so index always lands inside
				// the list.
				var index = UnityEngine.Random.Range(0, positions.Count);
				puzzlePiece.transform.position = positions[index];
				positions.RemoveAt(index);
			}
		}
	}
}
