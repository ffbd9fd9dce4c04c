/*
 * Ball variant that adds nothing to the base Ball behaviour.
 */
using UnityEngine;

public class Ball0 : Ball {
        
}
