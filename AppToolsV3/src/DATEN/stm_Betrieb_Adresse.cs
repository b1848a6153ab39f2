namespace DATEN
{
    /// <summary>
    /// An address of a farm business (the answer of the stm_Betrieb_Adresse requests).
    /// </summary>
    public class stm_Betrieb_Adresse
    {
    }
}
