/*
 * Shows enemies in array order. Each ActivateNextEnemy call activates the next entry and hides the
 * previous one, and Start shows the first.
 */
using UnityEngine;

public class MenuEnemyController : MonoBehaviour
{

    public Transform menuPlayer;
    public GameObject[] enemies;

    private int currentIndex = -1;

    private void Start()
    {
        ActivateNextEnemy();
    }

    public void ActivateNextEnemy()
    {
        currentIndex++;

        enemies[currentIndex].SetActive(true);

        if (currentIndex > 0)
        {
            enemies[currentIndex - 1].SetActive(false);
        }

    }
}
