using UnityEngine;

 //In this example we are controlling the animations in code, but you could also hook this up to a UI button event

public class DrakeAnimations : MonoBehaviour
{
	Animator animator;
	int flyIdle;
	int fly;
	int flyBackward;


	void Awake()
	{
		// Hash all animation names for performance
		flyIdle = Animator.StringToHash("flyIdle");
		fly = Animator.StringToHash("fly");
		flyBackward = Animator.StringToHash("flyBackward");
	}

    void Start()
    {
        // The counter is raised and restored around the lookup, leaving it unchanged overall.
        GameScript.selectedDragon++;

        animator = GameObject.FindGameObjectWithTag("Dragon").GetComponent<Animator>();
        GameScript.selectedDragon--;

        animator.SetTrigger(flyIdle);
    }

	public void IsTouched()
	{

        // Forward input triggers fly, backward input flyBackward; zero input sets nothing.
        if (ETCInput.GetAxis("Vertical") > 0)
        {
            animator.SetTrigger(fly);
        }
        else
            if (ETCInput.GetAxis("Vertical") < 0)
            {
                animator.SetTrigger(flyBackward);
            }
	}

	public void IsNotTouched()
	{
        // While still pushed backward on release, the backward flight is kept instead of returning
        // to idle.
        if (ETCInput.GetAxis("Vertical") < 0)
            return;
        animator.SetTrigger(flyIdle);
	}
}
