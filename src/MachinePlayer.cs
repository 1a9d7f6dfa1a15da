/*
 * Given two board positions, this returns the third position that a fixed table groups with them,
 * but only while that third position is free. getNextPosition is a hand-written lookup table. The
 * outer chain picks a branch by tr1 and the inner chain picks an entry by tr2. The last test of
 * each entry reads the item flag on the candidate's Plane component. Every position is fetched by
 * name from the shared GameManager.instance at the moment it is compared, so the method keeps no
 * state, and its answer depends only on the two arguments and the current item flags.
 */
using UnityEngine;

public partial class MachinePlayer : MonoBehaviour {

	/// <summary>
	/// tr1 and tr2 are compared by reference with the objects found by name, so they must be the
	/// GameObjects the GameManager hands out; any other object falls through to null. Argument
	/// order matters because the table is keyed on tr1 first. For example, (Pos3, Pos2) can yield
	/// Pos1, but the Pos3 branch has no entry for tr2 = Pos1, so (Pos3, Pos1) yields null. A
	/// non-null result had item false at the moment it was tested.
	/// </summary>
	public GameObject getNextPosition(GameObject tr1, GameObject tr2){

		// Each of Pos1 through Pos24 has one outer branch, and the branches are tried in the
		// written order. Every test does a fresh name lookup, so tr1 = Pos24, the last branch,
		// costs 24 outer lookups before its inner tests start. Once a branch is entered, no later
		// outer branch is tried, even if all of its inner tests fail.
		if (tr1 == GameManager.instance.FindPositionWithName("Pos1").gameObject) {

			// Within one branch the tr2 tests name different positions, so at most one can match.
			// If that entry's target is occupied, every later test fails on tr2 and the method
			// ends at null rather than trying another group.
			if (tr2 == GameManager.instance.FindPositionWithName ("Pos10") &&
			    GameManager.instance.FindPositionWithName ("Pos22").GetComponent<Plane>().item == false) {
				return GameManager.instance.FindPositionWithName ("Pos22").gameObject;

			} else if (tr2 == GameManager.instance.FindPositionWithName ("Pos2") &&
			           GameManager.instance.FindPositionWithName ("Pos3").GetComponent<Plane>().item == false) {
				return GameManager.instance.FindPositionWithName ("Pos3").gameObject;

			} else if (tr2 == GameManager.instance.FindPositionWithName("Pos4").gameObject &&
			           GameManager.instance.FindPositionWithName ("Pos7").gameObject.GetComponent<Plane> ().item == false) {
				// This is reached for tr1 = Pos1, tr2 = Pos4 with Pos7 free. Together with the
				// Pos4 branch (Pos1 gives Pos7, Pos7 gives Pos1) and the Pos7 branch (Pos4 gives
				// Pos1), four of the six orderings of Pos1, Pos4 and Pos7 have an entry. The pairs
				// (Pos1, Pos7) and (Pos7, Pos1) have none.
				return GameManager.instance.FindPositionWithName ("Pos7").gameObject;
			}


		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos3").gameObject){

			// For tr1 = Pos3, Pos6 leads to Pos9, Pos2 leads to Pos1, and Pos15 leads to Pos24.
			// The Pos9 branch maps (Pos9, Pos6) back to Pos3, but tr2 = Pos9 is not listed here,
			// so (Pos3, Pos9) returns null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos6").gameObject && GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos9").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos2").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos1").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos15").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
                // Pos15 and Pos24 also list Pos3 in their branches, so Pos3, Pos15 and Pos24
                // resolve to the missing one from several orders: (Pos15, Pos24) gives Pos3 and
                // (Pos24, Pos15) gives Pos3 as well.
                return GameManager.instance.FindPositionWithName("Pos24").gameObject;
            }


        }else if(tr1 == GameManager.instance.FindPositionWithName("Pos8").gameObject){

			// Pos7 and Pos9 each point to the other, so whichever of the two is already given, the
			// remaining one is returned. Pos5 leads to Pos2, but tr2 = Pos2 has no entry in this
			// branch.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos5").gameObject &&
                GameManager.instance.FindPositionWithName("Pos2").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos2").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos7").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos9").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos9").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos7").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos7").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos5").gameObject){

			// The four entries come in swapped pairs: Pos2 and Pos8 give each other, and Pos4 and
			// Pos6 give each other. Example: tr1 = Pos5, tr2 = Pos6 with Pos4 free fails the first
			// three tests on tr2, matches the fourth and returns Pos4.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos2").gameObject &&
                GameManager.instance.FindPositionWithName("Pos8").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos8").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos8").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos2").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos2").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos4").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos6").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos6").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos6").gameObject &&
                     GameManager.instance.FindPositionWithName("Pos4").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos4").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos4").gameObject){

			// Because && short-circuits, the target's Plane component is fetched only after the
			// tr2 test passes. A target without a Plane makes the item access throw instead of
			// returning null. Here Pos1 and Pos7 swap, Pos11 leads to Pos19 and Pos5 leads to
			// Pos6; tr2 = Pos19 or Pos6 has no entry.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos1").gameObject && GameManager.instance.FindPositionWithName("Pos7").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos7").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos7").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos1").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos11").gameObject && GameManager.instance.FindPositionWithName("Pos19").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos19").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos5").gameObject && GameManager.instance.FindPositionWithName("Pos6").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos6").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos7").gameObject){

			// (Pos7, Pos12) returns Pos16 when Pos16 is free. (Pos7, Pos16) has no entry and
			// returns null, although the Pos16 branch maps (Pos16, Pos12) back to Pos7.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos4").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos1").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos12").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos16").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos8").gameObject && GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos9").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos12").gameObject){

			// Pos7 and Pos16 swap with each other. Pos11 leads to Pos10, but tr2 = Pos10 is not
			// listed, so (Pos12, Pos10) returns null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos7").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos16").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos16").gameObject && GameManager.instance.FindPositionWithName("Pos7").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos7").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos11").gameObject && GameManager.instance.FindPositionWithName("Pos10").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos10").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos11").gameObject){

			// Both groups appear in swapped form: Pos12 and Pos10 give each other, and Pos4 and
			// Pos19 give each other. So any of these four as tr2 finds an entry, and the result
			// hinges only on the target's item flag.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos12").gameObject && GameManager.instance.FindPositionWithName("Pos10").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos10").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos10").gameObject && GameManager.instance.FindPositionWithName("Pos12").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos12").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos4").gameObject && GameManager.instance.FindPositionWithName("Pos19").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos19").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos19").gameObject && GameManager.instance.FindPositionWithName("Pos4").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos4").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos10").gameObject){

			// Example: tr1 = Pos10, tr2 = Pos22 with Pos1 occupied fails the first test on tr2 and
			// the second on the item flag. The third test fails on tr2, so the result is null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos1").gameObject && GameManager.instance.FindPositionWithName("Pos22").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos22").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos22").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos1").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos11").gameObject && GameManager.instance.FindPositionWithName("Pos12").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos12").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos16").gameObject){

			// Pos16 has three entries, none swapped: Pos12 gives Pos7, Pos19 gives Pos22 and Pos17
			// gives Pos18. Passing Pos7, Pos22 or Pos18 as tr2 returns null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos12").gameObject && GameManager.instance.FindPositionWithName("Pos7").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos7").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos19").gameObject && GameManager.instance.FindPositionWithName("Pos22").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos22").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos17").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos18").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos20").gameObject){

			// Pos17 and Pos23 give each other, and Pos19 and Pos21 give each other. Example: tr1 =
			// Pos20, tr2 = Pos21 with Pos19 free passes the fourth test and returns Pos19.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos17").gameObject && GameManager.instance.FindPositionWithName("Pos23").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos23").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos23").gameObject && GameManager.instance.FindPositionWithName("Pos17").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos17").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos19").gameObject && GameManager.instance.FindPositionWithName("Pos21").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos21").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos21").gameObject && GameManager.instance.FindPositionWithName("Pos19").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos19").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos19").gameObject){

			// Pos22 and Pos16 give each other. Pos20 leads to Pos21 and Pos11 leads to Pos4, while
			// tr2 = Pos21 or Pos4 has no entry.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos20").gameObject && GameManager.instance.FindPositionWithName("Pos21").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos21").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos11").gameObject && GameManager.instance.FindPositionWithName("Pos4").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos4").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos22").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos16").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos16").gameObject && GameManager.instance.FindPositionWithName("Pos22").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos22").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos22").gameObject){

			// Pos19 leads to Pos16, Pos10 leads to Pos1 and Pos23 leads to Pos24. The Pos23 branch
			// in turn maps (Pos23, Pos24) back to Pos22.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos19").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos16").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos10").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos1").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos23").gameObject && GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos24").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos23").gameObject){

			// Pos22 and Pos24 give each other, and Pos20 leads to Pos17. Example: tr1 = Pos23, tr2
			// = Pos20 with Pos17 occupied fails its item test, the last test fails on tr2, and
			// null is returned.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos22").gameObject && GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
			    return GameManager.instance.FindPositionWithName("Pos24").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos20").gameObject && GameManager.instance.FindPositionWithName("Pos17").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos17").gameObject;
            }else if(tr2 == GameManager.instance.FindPositionWithName("Pos24").gameObject && GameManager.instance.FindPositionWithName("Pos22").gameObject.GetComponent<Plane>().item == false){
                return GameManager.instance.FindPositionWithName("Pos22").gameObject;
            }

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos2").gameObject){

			// This branch comes fifteenth, so tr1 = Pos2 first goes through fourteen failed outer
			// tests. Pos1 and Pos3 give each other, and Pos5 leads to Pos8.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos1").gameObject && GameManager.instance.FindPositionWithName("Pos3").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos3").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos3").gameObject && GameManager.instance.FindPositionWithName("Pos1").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos1").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos5").gameObject && GameManager.instance.FindPositionWithName("Pos8").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos8").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos17").gameObject){

			// Pos16 and Pos18 give each other, and Pos20 leads to Pos23. Example: tr1 = Pos17, tr2
			// = Pos18 with Pos16 free passes the second test and returns Pos16.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos16").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos18").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos18").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos16").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos20").gameObject && GameManager.instance.FindPositionWithName("Pos23").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos23").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos18").gameObject){

			// Pos17 leads to Pos16, Pos13 leads to Pos9 and Pos21 leads to Pos24. None of the
			// three is swapped here, so tr2 = Pos16, Pos9 or Pos24 returns null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos17").gameObject && GameManager.instance.FindPositionWithName("Pos16").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos16").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos13").gameObject && GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos9").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos21").gameObject && GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos24").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos21").gameObject){

			// Pos18 and Pos24 give each other. Pos14 leads to Pos6 and Pos20 leads to Pos19, while
			// tr2 = Pos6 or Pos19 has no entry in this branch.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos18").gameObject && GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos24").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos24").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos18").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos14").gameObject && GameManager.instance.FindPositionWithName("Pos6").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos6").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos20").gameObject && GameManager.instance.FindPositionWithName("Pos19").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos19").gameObject;
			}

        }else if(tr1 == GameManager.instance.FindPositionWithName("Pos14").gameObject){

			// Both groups appear in swapped form: Pos6 and Pos21 give each other, and Pos13 and
			// Pos15 give each other. Example: tr1 = Pos14, tr2 = Pos15 with Pos13 free passes the
			// fourth test and returns Pos13.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos6").gameObject && GameManager.instance.FindPositionWithName("Pos21").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos21").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos21").gameObject && GameManager.instance.FindPositionWithName("Pos6").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos6").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos13").gameObject && GameManager.instance.FindPositionWithName("Pos15").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos15").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos15").gameObject && GameManager.instance.FindPositionWithName("Pos13").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos13").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos13").gameObject){

			// Pos9 and Pos18 give each other, and Pos14 leads to Pos15. tr2 = Pos15 has no entry,
			// although the Pos15 branch maps (Pos15, Pos14) back to Pos13.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos14").gameObject && GameManager.instance.FindPositionWithName("Pos15").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos15").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos9").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos18").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos18").gameObject && GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos9").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos9").gameObject){

			// Pos6 leads to Pos3, Pos8 leads to Pos7 and Pos13 leads to Pos18. This branch is the
			// twenty-second outer test, so tr1 = Pos9 goes through twenty-one failed lookups
			// first.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos6").gameObject && GameManager.instance.FindPositionWithName("Pos3").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos3").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos8").gameObject && GameManager.instance.FindPositionWithName("Pos7").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos7").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos13").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos18").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos6").gameObject){

			// Pos3 and Pos9 give each other. Pos14 leads to Pos21 and Pos5 leads to Pos4. Example:
			// tr1 = Pos6, tr2 = Pos5 with Pos4 free passes the fourth test and returns Pos4.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos3").gameObject && GameManager.instance.FindPositionWithName("Pos9").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos9").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos9").gameObject && GameManager.instance.FindPositionWithName("Pos3").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos3").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos14").gameObject && GameManager.instance.FindPositionWithName("Pos21").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos21").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos5").gameObject && GameManager.instance.FindPositionWithName("Pos4").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos4").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos15").gameObject){

			// Pos3 and Pos24 give each other, and Pos14 leads to Pos13. tr2 = Pos13 has no entry
			// here, so (Pos15, Pos13) returns null.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos14").gameObject && GameManager.instance.FindPositionWithName("Pos13").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos13").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos3").gameObject && GameManager.instance.FindPositionWithName("Pos24").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos24").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos24").gameObject && GameManager.instance.FindPositionWithName("Pos3").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos3").gameObject;
			}

		}else if(tr1 == GameManager.instance.FindPositionWithName("Pos24").gameObject){

			// Pos15 leads to Pos3, Pos23 leads to Pos22 and Pos21 leads to Pos18. This is the last
			// outer branch, so it is entered only after twenty-three failed tr1 tests.
			if(tr2 == GameManager.instance.FindPositionWithName("Pos15").gameObject && GameManager.instance.FindPositionWithName("Pos3").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos3").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos23").gameObject && GameManager.instance.FindPositionWithName("Pos22").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos22").gameObject;
			}else if(tr2 == GameManager.instance.FindPositionWithName("Pos21").gameObject && GameManager.instance.FindPositionWithName("Pos18").gameObject.GetComponent<Plane>().item == false){
				return GameManager.instance.FindPositionWithName("Pos18").gameObject;
			}

		}

		// Null is reached in three cases: tr1 matches no outer branch, tr2 matches no entry in
		// tr1's branch, or the matching entry's target has item set. Callers must read null as "no
		// free third position for this ordered pair".
		return null;
	}

}
