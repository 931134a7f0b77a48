/// <summary>
/// The player's energy for the energy bar: the energy of the SkillManager, out of its ceiling of
/// 300.
/// </summary>
public class PlayerProperty
{
    private float currentEnergy = 0;
    private float energyCeiling = 300;

    public void UpdateCurrentEnergy()
    {
        if (Game.skillManager != null)
        {
            currentEnergy = Game.skillManager.energy;
        }
    }

    public float GetCurrentEnergy()
    {
        return currentEnergy;
    }

    public float GetEnergyCeiling()
    {
        return energyCeiling;
    }
}
