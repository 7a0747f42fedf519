/*
 * Lists the eight transition effects that TransitionsManager can play, two for each shape:
 * triangles, quads, stars and hexagons.
 */
using UnityEngine;

public class TransitionsType
{
    public enum transitions
    {
        triangleMove, 
        triangleFade,
        quadMoveAgle0, 
        quadMoveAngle35,
        starScale,
        starFade,
        hexScale,
        hexFade
    }
}
