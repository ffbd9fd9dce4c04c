/*
 * Level variant that adds nothing to the base Levels behaviour.
 */
using UnityEngine;

public class Level1 : Levels {

}
