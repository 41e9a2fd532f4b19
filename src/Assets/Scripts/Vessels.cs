/*
 * Shows stored crystals and diamonds in vessel slots and animates newly gained ones. Start reads
 * the saved totals, collects one ParticleSystem from each ParticleCreator child and turns on the
 * first slots. Trigger later plays a particle for each slot below the new count that is still
 * inactive, then activates that slot after a delay. Trigger depends on the particles array, so
 * Start must run first.
 */
using UnityEngine;
using Toolkit.Utils;

public class VesselsCrystal : MonoBehaviour {

    public Transform[] crystals;
    public TriggerAnimation[] animations;
    public float animationDelay = 1.2f;

    private ParticleSystem[] particles;

    void Start ()
    {
        int totalCrystals = PreferencesManager.CrystalCount(PreferencesManager.currentLevel);

        ParticleCreator[] creators = GetComponentsInChildren<ParticleCreator>();
        // particles[i] is matched to crystals[i] purely by order in the hierarchy, so the
        // ParticleCreator children must line up with the crystal slots.
        particles = new ParticleSystem[creators.Length];
        for (int i = 0; i < creators.Length; i++) {
            particles[i] = creators[i].GetComponentInChildren<ParticleSystem>();
        }

        UpdateCrystals(totalCrystals);
    }

    void UpdateCrystals(int total)
    {
        for (int i = 0; i < crystals.Length; i++) {
            // Turns on the first total slots: with total 2 and three slots, slots 0 and 1 are
            // active and slot 2 is not.
            crystals[i].gameObject.SetActive(total > i);
            crystals[i].parent.GetComponent<Animator>().SetBool("Active", total > i);

            if (total > i) animations[i].Trigger();
        }
    }

    public void Trigger(int count)
    {
        for (int i = 0; i < crystals.Length; i++) {
            if (count > i) TriggerAnimation(i);
        }
    }

    private void TriggerAnimation(int i)
    {
        // Slots that are already active are skipped, so calling Trigger with the same count again
        // does nothing. The captured i is this call's parameter, so each delayed callback uses its
        // own slot.
        if (!crystals[i].gameObject.activeSelf) {
            particles[i].Play();
            
            StartCoroutine(InvokeUtil.WaitForSeconds(() =>
            {
                crystals[i].gameObject.SetActive(true);
                crystals[i].parent.GetComponent<Animator>().SetTrigger("Trigger");
                animations[i].Trigger();

            }, animationDelay));
        }
    }
}

public class VesselsDiamond : MonoBehaviour
{
    /// <summary>
    /// Offsets the global diamond total so that this vessel shows only its own range of diamonds.
    /// </summary>
    public int startIndex;
    public Transform[] diamonds;
    public float animationDelay = 1f;

    private ParticleSystem[] particles;

    void Start()
    {
        int totalCount = PreferencesManager.totalDiamonds;

        ParticleCreator[] creators = GetComponentsInChildren<ParticleCreator>();
        particles = new ParticleSystem[creators.Length];
        for (int i = 0; i < creators.Length; i++) {
            particles[i] = creators[i].GetComponentInChildren<ParticleSystem>();
        }

        UpdateDiamonds(totalCount);
    }

    void UpdateDiamonds(int total)
    {
        for (int i = 0; i < diamonds.Length; i++) {
            // With startIndex 5, total 7 and three slots, 7 − 5 = 2, so slots 0 and 1 are active.
            // A total at or below startIndex leaves all slots off.
            diamonds[i].gameObject.SetActive(total - startIndex > i);
            diamonds[i].parent.GetComponent<Animator>().SetBool("Active", total - startIndex > i);
        }
    }

    public void Trigger(int count)
    {
        for (int i = 0; i < diamonds.Length; i++) {
            if (count - startIndex > i) TriggerAnimation(i);
        }
    }

    private void TriggerAnimation(int i)
    {
        // As in VesselsCrystal, only inactive slots play a particle and are switched on after
        // animationDelay.
        if (!diamonds[i].gameObject.activeSelf) {
            particles[i].Play();
            
            StartCoroutine(InvokeUtil.WaitForSeconds(() =>
            {
                diamonds[i].gameObject.SetActive(true);
                diamonds[i].parent.GetComponent<Animator>().SetTrigger("Trigger");

            }, animationDelay));
        }
    }

}
