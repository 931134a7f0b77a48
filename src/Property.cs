/// <summary>
/// The item data object that Game keeps; the items themselves are handled by InfiniteWallManager
/// and DaoJuManager.
/// </summary>
public class Property
{
}
