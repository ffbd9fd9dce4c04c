/*
 * Ball variant that adds nothing to the base Ball behaviour.
 */
using UnityEngine;

public class Ball1 : Ball {
        
}
