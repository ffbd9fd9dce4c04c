/*
 * Red ball variant that adds nothing to the base RedBall.
 */
using UnityEngine;

public class RedBall0 : RedBall {
    
}
