/// <summary>
/// Persistent singleton with no members beyond those its base class gives.
/// </summary>
public class RevMobCustomManager : CustomUnitySingletonPersistent<RevMobCustomManager> {
}
