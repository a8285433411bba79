/// <summary>
/// The age band of a sheep, which Pen.GetAge casts from the index of the first age threshold
/// (DataLookup.__PENS_SHEEP_AGE_THRESHOLD) the sheep is below; past the last threshold it is
/// Adult. Its name also builds localisation keys and portrait names.
/// </summary>
public enum SheepAge
{
    Newborn = 0,
    Young = 1,
    Adult = 2
}
