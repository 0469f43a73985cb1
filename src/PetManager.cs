/*
 * Holds one shared PetManager with one default pet. A fight pet ID of 0 means no pet is fighting,
 * so HasPet stays false until that ID changes.
 */
using UnityEngine;

public class PetManager
{
    public static readonly PetManager mInstance = new PetManager();
    private int mFightPetID;
    public Pet mPet;

    public PetManager()
    {
        mFightPetID = 0;
        mPet = new Pet();
    }

    public int CurrentFightID()
    {
        return mFightPetID;
    }

    public bool HasPet()
    {
        return mFightPetID != 0;
    }
}
