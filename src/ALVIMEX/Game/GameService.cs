using UnityEngine;

namespace ALVIMEX.Game
{
    /// <summary>
    /// World positions the round plays around, copied from the HUD when it registers.
    /// </summary>
    public class GameService
    {
        public Vector3 cashierPosition;
        public Vector3 bagPosition;
    }
}
