/*
 * Builds lists of board locations named "Pos1" to "Pos24" whose Plane component holds no item, and
 * uses them to pick the machine player's next move. getMyNextMove0 works in three passes. First it
 * tries its own coloured positions with their same-colour neighbours through getNextPosition. Next
 * it tries the same positions with their free neighbours. Last it falls back to a random free
 * position. Every position is looked up by name with GameObject.Find, so scene objects must carry
 * exactly these names.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
public partial class MachinePlayer : MonoBehaviour
{
/// <summary>
/// Return all free Location's where no Balls are on (on the whole gameboard)
/// </summary>
public List<GameObject> FreePositions()
{
	List<GameObject> toReturn = new List<GameObject>();

	// Names run from 1 through 24 inclusive; names not found in the scene are skipped, so the list
	// may be shorter than 24 or empty.
	for (int i = 1; i <= 24; ++i)
		if (GameObject.Find("Pos" + i) != null)
		{
			GameObject obj = GameObject.Find("Pos" + i);
			// A position counts as free only when it has a Plane and that Plane's item is null;
			// objects without a Plane are left out.
			if (obj.GetComponent<Plane>() != null && obj.GetComponent<Plane>().item == null)
			{
				toReturn.Add(GameObject.Find("Pos" + i));
			}
		}
	return toReturn;
}
/// <summary>
/// Return all Free Corners where Balls might be placed.
/// </summary>
public List<GameObject> freeCorners()
{
	List<GameObject> toReturn = new List<GameObject>();

	GameObject obj1 = null;

	// Each of the eleven names below gets the same test: skipped if not found, added only when its
	// Plane exists and holds no item.
	if (GameObject.Find("Pos1"))
	{
		obj1 = GameObject.Find("Pos1");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos3"))
	{
		obj1 = GameObject.Find("Pos3");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos4"))
	{
		obj1 = GameObject.Find("Pos4");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos6"))
	{
		obj1 = GameObject.Find("Pos6");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos7"))
	{
		obj1 = GameObject.Find("Pos7");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos9"))
	{
		obj1 = GameObject.Find("Pos9");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos16"))
	{
		obj1 = GameObject.Find("Pos16");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos18"))
	{
		obj1 = GameObject.Find("Pos18");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos19"))
	{
		obj1 = GameObject.Find("Pos19");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos22"))
	{
		obj1 = GameObject.Find("Pos22");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	if (GameObject.Find("Pos24"))
	{
		obj1 = GameObject.Find("Pos24");
		if (obj1.GetComponent<Plane>() != null && obj1.GetComponent<Plane>().item == null)
			toReturn.Add(obj1);
	}
	return toReturn;
}
/// <summary>
/// Find the next (random) move for the ai. 
/// </summary>
public GameObject getMyNextMove0()
{
	List<GameObject> voisins;
	List<GameObject> coloredPositions;
	List<GameObject> freesColoredPositions = new List<GameObject>();
	GameObject result;
	int counter = 0;
	coloredPositions = ColouredPositions(MyColour);

	while (coloredPositions.Count != 0)
	{
		counter++;
		// A random coloured position is picked; once all its same-colour neighbours give null from
		// getNextPosition, it is removed, so the loop ends after every position is tried.
		GameObject currentPos = coloredPositions.ToArray()[Random.Range(0, coloredPositions.Count)];
		voisins = GameManager.instance.VoisinsMemeCouleur(currentPos);
		while (voisins.Count != 0)
		{
			GameObject voisin = voisins.ToArray()[Random.Range(0, voisins.Count)];
			// The first non-null result of getNextPosition is returned at once as the move.
			result = getNextPosition(currentPos, voisin);
			if (result == null)
			{
				voisins.Remove(voisin);
			}
			else
				return result;
		}
		coloredPositions.Remove(currentPos);
	}

	// The list is rebuilt because the first pass removed every entry; this pass returns the free
	// neighbour itself, not getNextPosition's result.
	freesColoredPositions = ColouredPositions(MyColour);
	GameObject newStone;
	while (freesColoredPositions.Count != 0)
	{
		newStone = freesColoredPositions.ToArray()[Random.Range(0, freesColoredPositions.Count)];
		voisins = GameManager.instance.VoisinsLibre(newStone);
		while (voisins.Count != 0)
		{
			GameObject voisin = voisins[Random.Range(0, voisins.Count)];
			if (getNextPosition(newStone, voisin) == null)
			{
				voisins.Remove(voisin);
			}
			else
				return voisin;
		}
		freesColoredPositions.Remove(newStone);
	}

	// Reached only when both passes found nothing; FreePositions runs twice here, once for the
	// array and once for the random range.
	result = FreePositions().ToArray()[Random.Range(0, FreePositions().Count)];
	return result;
}
}
