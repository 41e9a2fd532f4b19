/*
 * Animates objective icons by their position relative to an objective index, fills the title,
 * reward and description texts, and counts the reward down with particles. The public
 * ShowObjective reads the saved index for the current level. If the objective was achieved, it
 * first shows the previous objective, then moves icons to their new states, counts coins down
 * after delay, and triggers Move after delay plus duration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Toolkit.Utils;

public class PanelObjective : MonoBehaviour 
{
    public Image[] icons;
    public Text titleText;
    public Text coinsText;
    public Text descriptionText;
    public Transform coinParticlePrefab;

    private Animator animator;

    private int coins;
    private ParticleSystem coinParticle;
    public float delay = 0.5f;
    public float duration = 0.5f;

    private void Awake()
    {
        animator = GetComponent<Animator>();

        // One particle instance per panel, parented with its local position kept.
        var particle = Instantiate(coinParticlePrefab);
        particle.SetParent(transform, false);

        coinParticle = particle.GetComponent<ParticleSystem>();
    }

    private void ShowObjective(int index)
    {
        for(int i = 0; i < icons.Length; i ++)
        {
            // Icons before index get the achieved trigger and the icon at index gets the active
            // trigger; later icons get none.
            if (index > i)
            {
                icons[i].GetComponent<Animator>().SetTrigger("Achieved");
            }
            else if (index == i)
            {
                icons[i].GetComponent<Animator>().SetTrigger("Actived");
            }
        }

        UpdateObjectiveText(index);
    }

    private void UpdateObjectiveText(int index)
    {
        // Clamped so an index past the last icon shows the last objective.
        index = Mathf.Clamp(index, 0, icons.Length - 1);
        var objective = ObjectivesController.objectivesData.objectives[index];

        titleText.text = "目标 " + (index + 1);
        coinsText.text = objective.rewardCoins.ToString();
        descriptionText.text = objective.ToString();

        coins = objective.rewardCoins;
    }

    private IEnumerator UpdateCoins()
    {
        yield return new WaitForSeconds(delay);

        // Step is fixed from the first frame's deltaTime: 100 coins, a 0.02 s frame and a 0.5 s
        // duration give ceil(4) = 4 per frame, so about 25 frames.
        var step = Mathf.CeilToInt((coins * Time.deltaTime) / duration);
        coinParticle.Play();

        while (coins > 0)
        {
            coins = (int)Mathf.MoveTowards(coins, 0, step);
            coinsText.text = coins.ToString();

            yield return null;
        }

        coinParticle.Stop();
    }

    public void ShowObjective()
    {
        var index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);

        if(ObjectivesController.achieved)
        {
            // The previous objective is shown first so that the Achieve and Active triggers below
            // can move its icons on to the new index.
            ShowObjective(index - 1);

            for (int i = 0; i < icons.Length; i++)
            {
                if (index > i)
                {
                    icons[i].GetComponent<Animator>().SetTrigger("Achieve");
                }
                else if (index == i)
                {
                    icons[i].GetComponent<Animator>().SetTrigger("Active");
                }
            }

            StartCoroutine(UpdateCoins());

            // Move is skipped once the index reaches the icon count.
            if (index < icons.Length)
            {
                StartCoroutine(InvokeUtil.WaitForSeconds(() => {

                    animator.SetTrigger("Move");

                }, delay + duration));
            }
        }
        else
        {
            ShowObjective(index);
        }
    }

    public void ShowNextObjective()
    {
        var index = PreferencesManager.ObjectiveIndex(PreferencesManager.currentLevel);

        UpdateObjectiveText(index);

    }


}
