using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;

namespace NorvoTra.Game
{
    /// <summary>
    /// Various tiles we can draw
    /// </summary>
    public enum TileName
    {
        Clouds = 14                 // the clouds
    };

    /// <summary>
    /// Defines the various types of spin direction, either left or right
    /// </summary>
    internal enum SpinDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// Defines the Baseorders !
    /// </summary>
    internal enum BaseOrders
    {
        Follow,
        Harvest,
        Attack,
        Stop,
        TotalNumber
    }

    /// <summary>
    /// Defines a list of Pachinko ball sizes ...
    /// </summary>
    internal enum PachinkoBallType
    {
        Small,
        Medium,
        Large
    }

    /// <summary>
    /// Describes the type of field we're about to draw ...
    /// </summary>
    internal enum FieldType
    {
        Attraction,
        Deflection
    }

    /// <summary>
    /// Which way do we launch the carve in ...
    /// </summary>
    internal enum CarveDirection
    {
        Left,
        Right
    };

    /// <summary>
    /// Which kind of input device do we want
    /// </summary>
    internal enum InputType
    {
        Keyboard,
        Controller
    };

    /// <summary>
    /// Various types of beams we can draw
    /// </summary>
    internal enum BeamType
    {
        BaseDebrisCollector,
        BaseLaser,
        PowerUpLaser,
        EnemyLaser,
        EnemyRepulsionLaser,
        PlayerDebrisCollector,
        EnemyDebrisCollector,
        EnemyShortAntiPlayerPorjectie
    }
}
