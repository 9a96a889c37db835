/// <summary>
/// Paintable parts; CarPaintManager paints the part marked CAR_CHASIS.
/// </summary>
public enum PaintableObjectType
{
	CAR_CHASIS,
	CAR_DECAL
}
