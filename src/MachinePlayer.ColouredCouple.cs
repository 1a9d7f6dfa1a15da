/*
 * Works out, for one board square and a side's colour, which fixed pairs of other squares already
 * hold two pieces of that side. The one method compares the given square with scene objects named
 * Pos1 to Pos24, found by name through GameObject.Find. It then picks the one or two pairs tied to
 * that position and reads each square's Plane item to see whose piece sits there. Each matching
 * pair adds two squares to one shared list. A null return means the square is occupied or has no
 * pair here; an empty list means none of its pairs matched.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MachinePlayer : MonoBehaviour
{
	/// <summary>
	/// Each matching pair adds its two squares in order, so the list holds 0, 2 or 4 entries. The
	/// colour string picks which piece name counts: "Vert" wants PieceForPlayer1 and "Rouge" wants
	/// PieceForPlayer2. Any other string matches no switch case, so nothing is added and the caller
	/// gets an empty list, not null. tr must carry a Plane component, because its item is read
	/// before any other test.
	/// </summary>
	public List<GameObject> ColouredCouple(GameObject tr, string color)
	{
		// An occupied square returns null at once, before the position tests, so even a square
		// that has pairs reports null when something already sits on it.
		if(tr.GetComponent<Plane>().item != null){
			return null;
		}

		// Pos1, Pos3, Pos7, Pos9, Pos16, Pos18, Pos22 and Pos24 have no pair in this method, so
		// they return null just like an occupied square. Each comparison runs a fresh scene search
		// by name.
		if (tr == GameObject.Find("Pos1")){
			return null;
		}

		if (tr == GameObject.Find("Pos3")){
			return null;
		}

		if (tr == GameObject.Find("Pos7")){
			return null;
		}

		if (tr == GameObject.Find("Pos9")){
			return null;
		}

		if (tr == GameObject.Find("Pos16")){
			return null;
		}

		if (tr == GameObject.Find("Pos18")){
			return null;
		}

		if (tr == GameObject.Find("Pos22")){
			return null;
		}

		if (tr == GameObject.Find("Pos24")){
			return null;
		}

		GameObject cr, cr1;
		// Every branch below shares this list, and a branch with two pairs keeps adding to it.
		List<GameObject> result = new List<GameObject>();
		// Pos2 is tested against the pair Pos1 and Pos3.
		if (tr == GameObject.Find("Pos2"))
		{
			cr1 = GameObject.Find("Pos1");
			cr = GameObject.Find("Pos3");
			// Both squares must exist, carry a Plane and hold an item before their item names are
			// read. A missing or empty neighbour is therefore skipped rather than dereferenced.
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null && cr1.GetComponent<Plane>().item != null && cr.GetComponent<Plane>().item != null){
				switch (color)
				{
				// Both pieces must belong to the same side; a PieceForPlayer1 beside a
				// PieceForPlayer2 adds nothing.
				case "Vert":
				{
					if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
						result.Add (cr1);
						result.Add (cr);
					}
				}
					break;
				// Same test, using the other side's piece name.
				case "Rouge":
				{
					if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
						result.Add (cr1);
						result.Add (cr);
					}
				}
					break;
				}
				// The branch returns only when the guard passed. If either neighbour is empty,
				// control runs through the remaining position tests, none of which equal Pos2, and
				// reaches the final return with the same empty list.
				return result;
			}
		}
		// Pos5 has two pairs, Pos4–Pos6 and Pos2–Pos8, tested in that order. Example: for Vert,
		// with PieceForPlayer1 on Pos4 and Pos6 and PieceForPlayer2 on Pos2 and Pos8, the result
		// is [Pos4, Pos6]. If Pos2 and Pos8 also held PieceForPlayer1, it would be [Pos4, Pos6,
		// Pos2, Pos8].
		if (tr == GameObject.Find("Pos5"))
		{
			cr1 = GameObject.Find("Pos4");
			cr = GameObject.Find("Pos6");
			// Here the item test compares each item with true. It plays the same guarding role as
			// the item != null test in the Pos2 branch, and must hold before the names below are
			// read.
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null && cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
					case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
						break;
					case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
						break;
				}	
			}

			// Second pair for Pos5. cr1 and cr are reused, so any match from the first pair is
			// already in the result.
			cr1 = GameObject.Find("Pos2");
			cr = GameObject.Find("Pos8");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
					case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
						break;
					case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
						break;
				}	
			}
			// Returns after both pairs whatever the outcome, unlike the Pos2 branch.
			return result;
		}
		
		// Single pair Pos7–Pos9.
		if (tr == GameObject.Find("Pos8"))
		{
			cr1 = GameObject.Find("Pos7");
			cr = GameObject.Find("Pos9");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}

		// Single pair Pos16–Pos18.
		if (tr == GameObject.Find("Pos17"))
		{
			cr1 = GameObject.Find("Pos16");
			cr = GameObject.Find("Pos18");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
		// Single pair Pos22–Pos24.
		if (tr == GameObject.Find("Pos23"))
		{
			cr1 = GameObject.Find("Pos22");
			cr = GameObject.Find("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}

		// Two pairs, Pos19–Pos21 and then Pos17–Pos23, appended in that order.
		if (tr == GameObject.Find("Pos20"))
		{
			cr1 = GameObject.Find("Pos19");
			cr = GameObject.Find("Pos21");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			
			// Second pair for Pos20, added after any Pos19–Pos21 match.
			cr1 = GameObject.Find("Pos17");
			cr = GameObject.Find("Pos23");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
						
		// Pos10 pairs Pos1 with Pos22. Like Pos2, it returns here only when both hold an item;
		// otherwise it ends at the final return.
		if (tr == GameObject.Find("Pos10"))
		{
			cr1 = GameObject.Find("Pos1");
			cr = GameObject.Find("Pos22");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null && cr1.GetComponent<Plane>().item != null && cr.GetComponent<Plane>().item != null){
				switch (color)
				{
				case "Vert":
				{
					if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
						result.Add (cr1);
						result.Add (cr);
					}
				}
					break;
				case "Rouge":
				{
					if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
						result.Add (cr1);
						result.Add (cr);
					}
				}
					break;
				}
				return result;
			}
		}
		

		// Two pairs, Pos10–Pos12 and then Pos4–Pos19. Only the pieces on Pos10 and Pos12 are read;
		// their own pairs are not followed.
		if (tr == GameObject.Find("Pos11"))
		{
			cr1 = GameObject.Find("Pos10");
			cr = GameObject.Find("Pos12");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}	
			}
			// Second pair for Pos11, appended after any Pos10–Pos12 match.
			cr1 = GameObject.Find("Pos4");
			cr = GameObject.Find("Pos19");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}

		// Single pair Pos7–Pos16.
		if (tr == GameObject.Find("Pos12"))
		{
			cr1 = GameObject.Find("Pos7");
			cr = GameObject.Find("Pos16");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
		
		// Pair Pos9–Pos18. This branch has no return of its own, so the later position tests run,
		// all fail for Pos13, and the list comes back from the final return.
		if (tr == GameObject.Find("Pos13"))
		{
			cr1 = GameObject.Find("Pos9");
			cr = GameObject.Find("Pos18");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
		}


		// Pair Pos3–Pos24. Like Pos13, it leaves through the final return rather than returning
		// here.
		if (tr == GameObject.Find("Pos15"))
		{
			cr1 = GameObject.Find("Pos3");
			cr = GameObject.Find("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
		}

		// Two pairs, Pos13–Pos15 and then Pos6–Pos21.
		if (tr == GameObject.Find("Pos14"))
		{
			cr1 = GameObject.Find("Pos13");
			cr = GameObject.Find("Pos15");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			// Second pair for Pos14, added after any Pos13–Pos15 match.
			cr1 = GameObject.Find("Pos6");
			cr = GameObject.Find("Pos21");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}

		// Single pair Pos1–Pos7.
		if (tr == GameObject.Find("Pos4"))
		{
			cr1 = GameObject.Find("Pos1");
			cr = GameObject.Find("Pos7");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
		
		// Single pair Pos16–Pos22.
		if (tr == GameObject.Find("Pos19"))
		{
			cr1 = GameObject.Find("Pos16");
			cr = GameObject.Find("Pos22");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}

		// Single pair Pos3–Pos9.
		if (tr == GameObject.Find("Pos6"))
		{
			cr1 = GameObject.Find("Pos3");
			cr = GameObject.Find("Pos9");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
		
		// Single pair Pos18–Pos24.
		if (tr == GameObject.Find("Pos21"))
		{
			cr1 = GameObject.Find("Pos18");
			cr = GameObject.Find("Pos24");
			if (cr1 != null && cr != null && cr1.GetComponent<Plane>() != null && cr.GetComponent<Plane>() != null&& cr1.GetComponent<Plane>().item == true && cr.GetComponent<Plane>().item == true){
				switch (color)
				{
				case "Vert":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer1" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer1") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				case "Rouge":
					{
						if (cr1.GetComponent<Plane> ().item.name == "PieceForPlayer2" && cr.GetComponent<Plane> ().item.name == "PieceForPlayer2") {
							result.Add (cr1);
							result.Add (cr);
						}
					}
					break;
				}
			}
			return result;
		}
		// Reached by branches that do not return themselves, and by a tr that equals none of the
		// Pos objects. Such a tr gets an empty list, not null.
		return result;
	}
}
