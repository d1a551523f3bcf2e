/// <summary>
/// Layer names; a die's layer tells whether it has settled inside the board's in-bounds zone.
/// </summary>
public class Constants {
    public class LAYERS {
        public const string DIE_OUT_OF_BOUNDS = "DieOutOfBounds";
        public const string IN_BOUNDS = "InBounds";
        public const string DIE_IN_BOUNDS = "DieInBounds";
    }
}
