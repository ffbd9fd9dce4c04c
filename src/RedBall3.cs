/*
 * Red ball variant that adds nothing to the base RedBall.
 */
using UnityEngine;

public class RedBall3 : RedBall {
    
}
