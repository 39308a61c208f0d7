/*
 * Runs one falling piece of a block-stacking game, along with the settled boxes it lands on.
 * createNewShape spawns the queued piece at the spawn index and queues a random next one.
 * moveShapeOnSide and rotate move the piece only when every target cell is inside the side and
 * bottom bounds and free of settled boxes. When tick can no longer move the piece down, its cells
 * are ORed into per-row bitmasks and its boxes join the settled list. Full rows are then
 * destroyed, the rows above shift down, and the score, line count and level change on the shared
 * scene instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGame3Shape : MonoBehaviour {
	public GameObject box;
	private GameObject nextShapeObject;
	/// <summary>
	/// Settled boxes. Every collision test and row deletion reads this list, so a landed piece must
	/// be added here before rows are deleted.
	/// </summary>
	private List<GameObject> gridObjects;
	/// <summary>
	/// Boxes of the piece still falling, in the same order as the points from getPointsOfShape.
	/// Each point array built later is applied to these boxes by matching index.
	/// </summary>
	private List<GameObject> shapeObjects;
	/// <summary>
	/// One bitmask per row, with bit x set when column x holds a settled box. A row equal to
	/// tag_filledRowValue is full.
	/// </summary>
	private int[] rowValues = new int[23];

	private int shapeColor;
	private int shapeType;
	private int nextShapeColor;
	private int nextShapeType;
	/// <summary>
	/// Orientation flag for the I, S and Z pieces, which swing between two rotations instead of
	/// turning a full circle.
	/// </summary>
	private bool isRotated;

	public MiniGame3Shape(GameObject nextShape) {
		this.shapeObjects = new List<GameObject>();
		this.gridObjects = new List<GameObject>();
		this.nextShapeObject = nextShape;
		// Fills the next-shape fields and the preview, so the first createNewShape has a piece to
		// take.
		setNextShape();
	}

	/// <summary>
	/// Makes the queued piece the falling one and queues a new one. Returns false when a spawn cell
	/// is out of bounds or overlaps a settled box, but the boxes are still created and added.
	/// </summary>
	public bool createNewShape() {
		shapeColor = nextShapeColor;
		shapeType = nextShapeType;
		Vector2[] shapeCoords = getPointsOfShape(shapeType);

		foreach (var cord in shapeCoords) {
			shapeObjects.Add(getObjectOfColorAndPosition(shapeColor, cord));
		}

		setNextShape();
		return isValidCoordinates(shapeCoords);
	}

	public bool tick() {
		// Between a landing and the next createNewShape the list is empty, so there is nothing to
		// move.
		if (shapeObjects.Count != MiniGame3Constants.tag_MAXCOORDINATES) {
			return false;
		}

		if (moveShapeOnSide(MiniGame3Constants.side_down)) {
			return true;
		}

		// The piece could not move down, so it lands here.
		if (PlayerPrefs.GetInt("MiniGame3Sound") == 1) {
			MiniGame3GameScene.instance.source.PlayOneShot(MiniGame3UIManager.instance.setShape);
		}
		// setRowValues reads shapeObjects, so it must run before clearShapeObjects empties it.
		// clearShapeObjects must run before deleteRows, which finds each row's boxes in
		// gridObjects.
		checkIsGameOver();
		setRowValues();
		clearShapeObjects();
		deleteRows();

		return false;
	}

	public bool moveShapeOnSide(int side) {

		// The shifted points are checked before any box moves, so a blocked move leaves the piece
		// untouched. The points are built again from the unchanged positions, which gives the same
		// values.
		Vector2[] pointsOfNewSide = getPointsOfSide(side);
		if (!isValidCoordinates(pointsOfNewSide)) {
			return false;
		}

		Vector2[] pointsOfShape = getPointsOfSide(side);

		for (int i = 0; i < shapeObjects.Count; i++) {
			shapeObjects[i].GetComponent<MiniGame3Box>().setIndex(pointsOfShape[i]);
		}

		return true;
	}

	/// <summary>
	/// Hands the falling boxes over to the settled list; the box objects stay in the scene.
	/// </summary>
	public void clearShapeObjects() {
		if (shapeObjects.Count > 0) {
			this.gridObjects.AddRange(shapeObjects);
		}

		this.shapeObjects.Clear();
	}

	public bool rotate() {
		// Type 3 is the 2x2 block, which does not rotate; nor does anything while no piece is falling.
		if (shapeType == MiniGame3Constants.tag_o || shapeObjects.Count != MiniGame3Constants.tag_MAXCOORDINATES) {
			return false;
		}

		// J, L and T turn clockwise around box 2. For a T at spawn offsets (0,0), (-1,1), (0,1),
		// (1,1), the pivot is (0,1): (-1,1) becomes (0,2), (1,1) becomes (0,0) and (0,0) becomes
		// (-1,1).
		Vector2[] points;
		if (shapeType == MiniGame3Constants.tag_j || shapeType == MiniGame3Constants.tag_l || shapeType == MiniGame3Constants.tag_t) {
			points = getRotatedCoordinatesWithOriginAndDirection(2, 1);
		} else {

			if (isRotated) {
				points = getRotatedCoordinatesWithOriginAndDirection(1, 2);
			} else {
				points = getRotatedCoordinatesWithOriginAndDirection(1, 1);
			}
			isRotated = isRotated ? false : true;

		}
		// Pulls a rotated piece back when it crosses the right or top limit. Overflow past the
		// left or bottom is left for isValidCoordinates to reject.
		points = adjustCoordinateIntoGrid(points);

		if (isValidCoordinates(points)) {
			for (int i = 0; i < shapeObjects.Count; i++) {
				shapeObjects[i].GetComponent<MiniGame3Box>().setIndex(points[i]);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any landed box at or above tag_maxYGridValue ends the game. The flag is only ever set here,
	/// never cleared.
	/// </summary>
	private void checkIsGameOver() {
		foreach (var obj in shapeObjects) {
			if (obj.GetComponent<MiniGame3Box>().getIndex().y >= MiniGame3Constants.tag_maxYGridValue) {
				MiniGame3GameScene.instance.isGameOver = true;
			}
		}
	}

	/// <summary>
	/// Scans from the top row down. Deleting row i moves every row above it down one, and those
	/// rows were already checked. Rows below i keep their indexes, so no row is skipped or tested
	/// twice.
	/// </summary>
	private void deleteRows() {
		int rowsDeleted = 0;
		for (int i = rowValues.Length - 1; i >= 0; i--) {
			if (rowValues[i] == MiniGame3Constants.tag_filledRowValue) {
				deleteRow(i);
				rowsDeleted++;
				updateRowValues(i);
			}

		}
		if (rowsDeleted > 0) {
			// At this point, boxes above a deleted row have only had their stored _index lowered;
			// they have not moved yet.
			MiniGame3GameScene.instance.waitAndUpdateRows(0.9f);
			increaseScore(rowsDeleted);
		}
	}

	private void increaseScore(int rowsDeleted) {
		// Each row scores the level times 10, so three rows at level 2 add 60.
		MiniGame3GameScene.instance.currentScore += MiniGame3GameScene.instance.currentLevel * 10 * rowsDeleted;
		MiniGame3GameScene.instance.currentScoreText.text = "" + MiniGame3GameScene.instance.currentScore.ToString();
		// A level is gained when the line count passes a multiple of ten, which shows as its last
		// digit going down. For example, 8 lines plus 3 makes 11, and 8 is greater than 1. At most
		// one level is gained per call.
		int lineNumberPreCondition = MiniGame3GameScene.instance.linesDeleted % 10;
		MiniGame3GameScene.instance.linesDeleted += rowsDeleted;
		MiniGame3GameScene.instance.linesDeletedText.text = "" + MiniGame3GameScene.instance.linesDeleted.ToString();
		if (lineNumberPreCondition > MiniGame3GameScene.instance.linesDeleted % 10) {
			increaseLevel();
		}
	}

	private void increaseLevel() {
		MiniGame3GameScene.instance.currentLevel++;
		MiniGame3GameScene.instance.currentLevelText.text = "" + MiniGame3GameScene.instance.currentLevel.ToString();
		// Each level cuts the fall delay by 0.09 and applies the new delay at once.
		MiniGame3GameScene.instance._levelDelay -= 0.09f;
		MiniGame3GameScene.instance._delay = MiniGame3GameScene.instance._levelDelay;

	}

	/// <summary>
	/// Moves each settled box to the _index that updateRowValues lowered, so the visuals catch up
	/// with the logical grid.
	/// </summary>
	public void shiftRowsToUpdatedValue() {
		foreach (var gridObj in gridObjects) {
			var index = gridObj.GetComponent<MiniGame3Box>()._index;
			gridObj.GetComponent<MiniGame3Box>().setIndex(index);
		}
	}

	/// <summary>
	/// Lowers the stored _index of every box above the deleted row by one without moving it. It
	/// then shifts the bitmasks above that row down one and clears the top bitmask.
	/// </summary>
	public void updateRowValues(int row) {
		foreach (var gridObj in gridObjects) {
			var index = gridObj.GetComponent<MiniGame3Box>().getIndex();
			if (index.y > row) {
				index.y--;
				gridObj.GetComponent<MiniGame3Box>()._index = index;
			}
		}

		// UPDATING ROW VALUES
		int iter = row;
		for (; iter < rowValues.Length - 1; iter++) {
			rowValues[iter] = rowValues[iter + 1];
		}
		rowValues[iter] = 0;
	}

	private void deleteRow(int row) {
		// Sized for one box per column of a full row. deleteRows calls this only for rows whose
		// bitmask is full.
		GameObject[] boxesSelected = new GameObject[12];
		int iter = 0;

		foreach (var gridObj in gridObjects) {
			if (gridObj.GetComponent<MiniGame3Box>().getIndex().y == row) {
				boxesSelected[iter] = gridObj;
				iter++;
			}
		}

		// Removal happens after the search because a List cannot be changed while foreach is
		// enumerating it.
		foreach (var gridObj in boxesSelected) {
			gridObjects.Remove(gridObj);
			gridObj.GetComponent<MiniGame3Box>().destroyBox();
		}

	}

	private void setRowValues() {
		for (int i = 0; i < shapeObjects.Count; i++) {
			Vector2 index = shapeObjects[i].GetComponent<MiniGame3Box>().getIndex();
			int y = (int)index.y;
			int x = (int)index.x;
			// Sets bit x of row y; a box in column 3 adds 8.
			this.rowValues[y] = this.rowValues[y] | (int)Mathf.Pow(2, x);
		}
	}

	/// <summary>
	/// If any point goes past column 11 or row 22, every point is shifted back by the largest
	/// overflow in x and y. Otherwise the points come back unchanged.
	/// </summary>
	private Vector2[] adjustCoordinateIntoGrid(Vector2[] coordinates) {
		// Overflow starts at zero, so only points past the maximum count. A piece two columns past
		// the right edge moves every point two columns left.
		Vector2[] newCoordinates = new Vector2[MiniGame3Constants.tag_MAXCOORDINATES];
		Vector2 constantPoints = Vector2.zero;
		Vector2 maxPointsOutSide = Vector2.zero;
		foreach (var pt in coordinates) {
			Vector2 outSide = pt - new Vector2(MiniGame3Constants.tag_maxXGridValue, MiniGame3Constants.tag_maxYGridValue);
			if (outSide.x > maxPointsOutSide.x) {
				maxPointsOutSide.x = outSide.x;
			}
			if (outSide.y > maxPointsOutSide.y) {
				maxPointsOutSide.y = outSide.y;
			}
			if (constantPoints.x < pt.x) {
				constantPoints.x = pt.x;
			}
			if (constantPoints.y < pt.y) {
				constantPoints.y = pt.y;
			}
		}

		Vector2 maxPoint;
		if (maxPointsOutSide == Vector2.zero) {
			maxPoint = maxPointsOutSide;
		} else {
			maxPoint = maxPointsOutSide;
		}

		for (int i = 0; i < coordinates.Length; i++) {
			newCoordinates[i] = coordinates[i] - maxPoint;
		}
		return newCoordinates;
	}

	private Vector2[] getRotatedCoordinatesWithOriginAndDirection(int originIndex, int direction) {
		// DIRECTION 1 -> CLOCKWISE;
		// DIRECRION 2 -> ANTI-CLOCKWISE;
		Vector2[] newCoordinates = new Vector2[MiniGame3Constants.tag_MAXCOORDINATES];
		// Rotates each box by 90 degrees about the box at originIndex. Any direction other than 1
		// turns anticlockwise.
		Vector2 constantPoint = shapeObjects[originIndex].GetComponent<MiniGame3Box>().getIndex();
		int iter = 0;
		foreach (var obj in shapeObjects) {

			Vector2 difference = obj.GetComponent<MiniGame3Box>().getIndex() - constantPoint;
			Vector2 pt = difference;
			// With y pointing up, an offset (x, y) becomes (y, -x) clockwise and (-y, x)
			// anticlockwise, so (1,0) becomes (0,-1) or (0,1).
			if (direction == 1) {
				pt.x = difference.y;
				pt.y = difference.x * -1.0f;
			} else {
				pt.x = difference.y * -1.0f;
				pt.y = difference.x;
			}

			pt.x += constantPoint.x;
			pt.y += constantPoint.y;

			newCoordinates[iter++] = pt;
		}

		return newCoordinates;
	}

	private GameObject getObjectOfColorAndPosition(int color, Vector2 position) {

		// Overwrites the public box field on every call. The new box is parented under
		// generatedObjects and starts from initialPosition, with its grid index set to position.
		box = Instantiate(MiniGame3GameScene.instance.colorBoxes[color], Vector3.zero, Quaternion.identity);
		box.transform.parent = MiniGame3GameScene.instance.generatedObjects;
		box.GetComponent<MiniGame3Box>().initializePositionAndIndex(MiniGame3GameScene.initialPosition, position);

		return box;
	}

	private void setNextShape() {
		// The float overload of Random.Range can return the max value, but it rarely does. The
		// cast usually gives a color of 0..5; the int overload gives a type of 1..7.
		nextShapeColor = (int)Random.Range(0f, 6f);
		nextShapeType = Random.Range(1, 8);
		// spriteShapes is indexed from 0, while shape types start at 1.
		this.nextShapeObject.GetComponent<UnityEngine.UI.Image>().sprite = MiniGame3GameScene.instance.spriteShapes[this.nextShapeType - 1];
	}

	private Vector2[] getPointsOfSide(int side) {
		Vector2 offset = Vector2.zero;
		// Any other side leaves the offset at zero, so the current points come back unchanged.
		switch (side) {
		case MiniGame3Constants.side_left:
			offset.x = -1.0f;
			break;

		case MiniGame3Constants.side_right:
			offset.x = 1.0f;
			break;

		case MiniGame3Constants.side_down:
			offset.y = -1.0f;
			break;
		}

		Vector2[] pointsOfShape = new Vector2[MiniGame3Constants.tag_MAXCOORDINATES];
		int iterate = 0;
		foreach (var shapeObject in shapeObjects) {
			pointsOfShape[iterate] = shapeObject.GetComponent<MiniGame3Box>().getIndex() + offset;
			iterate++;
		}
		return pointsOfShape;
	}

	/// <summary>
	/// Returns true when a point is out of bounds, so callers negate the result. No upper y limit
	/// is checked; a box landing at or above tag_maxYGridValue is caught by checkIsGameOver
	/// instead.
	/// </summary>
	private bool validateBoundaryPoints(Vector2[] points) {
		foreach (var pt in points) {
			if (pt.x < MiniGame3Constants.tag_minXGridValue || pt.x > MiniGame3Constants.tag_maxXGridValue || pt.y < MiniGame3Constants.tag_minYGridValue) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A point is invalid when it is out of bounds or equal to the index of any settled box. Every
	/// settled box is compared with every point.
	/// </summary>
	private bool isValidCoordinates(Vector2[] coordinates) {
		if (validateBoundaryPoints(coordinates)) {
			return false;
		}

		foreach (var gridObject in gridObjects) {
			var index = gridObject.GetComponent<MiniGame3Box>().getIndex();


			foreach (var coordinate in coordinates) {
				if (index == coordinate) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Offsets around initialIndex for each type, ordered so that boxes 1 and 2 are the pivots that
	/// rotate uses. An unknown type leaves every point at initialIndex.
	/// </summary>
	private Vector2[] getPointsOfShape(int shape) {
		var shapePoints = new Vector2[MiniGame3Constants.tag_MAXCOORDINATES];
		switch (shape) {
		case MiniGame3Constants.tag_o:
			shapePoints[0] = new Vector2(-1, 0);
			shapePoints[1] = new Vector2(0, 0);
			shapePoints[2] = new Vector2(0, 1);
			shapePoints[3] = new Vector2(-1, 1);
			break;

		case MiniGame3Constants.tag_i:
			shapePoints[0] = new Vector2(-2, 1);
			shapePoints[1] = new Vector2(-1, 1);
			shapePoints[2] = new Vector2(0, 1);
			shapePoints[3] = new Vector2(1, 1);
			break;

		case MiniGame3Constants.tag_j:
			shapePoints[0] = new Vector2(0, 1);
			shapePoints[1] = new Vector2(0, 0);
			shapePoints[2] = new Vector2(1, 0);
			shapePoints[3] = new Vector2(2, 0);
			break;

		case MiniGame3Constants.tag_l:
			shapePoints[0] = new Vector2(0, 1);
			shapePoints[1] = new Vector2(0, 0);
			shapePoints[2] = new Vector2(-1, 0);
			shapePoints[3] = new Vector2(-2, 0);
			break;

		case MiniGame3Constants.tag_s:
			shapePoints[0] = new Vector2(-1, 0);
			shapePoints[1] = new Vector2(0, 0);
			shapePoints[2] = new Vector2(0, 1);
			shapePoints[3] = new Vector2(1, 1);
			break;

		case MiniGame3Constants.tag_z:
			shapePoints[0] = new Vector2(1, 0);
			shapePoints[1] = new Vector2(0, 0);
			shapePoints[2] = new Vector2(0, 1);
			shapePoints[3] = new Vector2(-1, 1);
			break;

		case MiniGame3Constants.tag_t:
			shapePoints[0] = new Vector2(0, 0);
			shapePoints[1] = new Vector2(-1, 1);
			shapePoints[2] = new Vector2(0, 1);
			shapePoints[3] = new Vector2(1, 1);
			break;
		}

		for (int j = 0; j < shapePoints.Length; j++) {
			shapePoints[j] = MiniGame3GameScene.initialIndex + shapePoints[j];
		}
		return shapePoints;
	}
}
