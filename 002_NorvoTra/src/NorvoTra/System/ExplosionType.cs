/*
 * Names the explosion styles that particle calls choose from, such as the frigate's death blasts
 * and the disk's ring trail.
 */
using System;

namespace NorvoTra.System
{
    /// <summary>
    /// Enum stuff for particle explosions 
    /// </summary>
    enum ExplosionType
    {
        Enemy,
        Missile,
        Big,
        Warp,
        Sphere,
        Crescent,
        CrescentSmall,
        Spark,
        SuperExplosion,
        GodRay,
        Ring,
        Dust,
        Smoke,
        Electric,
        X,
        H
    }
}
