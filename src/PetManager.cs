using UnityEngine;

public class PetManager
{
    public static readonly PetManager mInstance = new PetManager();
    private int mFigthPetID;
    public Pet mPet;

    public PetManager()
    {
        mFigthPetID = 0;
        mPet = new Pet();
    }

    public int CurreFightID()
    {
        return mFigthPetID;
    }

    /// <summary>
    /// A fight pet ID of 0 means there is no pet. The constructor always sets 0.
    /// </summary>
    public bool HasPet()
    {
        return mFigthPetID != 0;
    }
}
