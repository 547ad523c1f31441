using UnityEngine;

public class Punch : MonoBehaviour {

	private Animator anim;
	int hitState;
	int doPunchBool;


	// Use this for initialization
	void Awake ()
	{
		anim = GetComponent<Animator>();
		// The hash includes the layer name, so renaming the layer or the state stops this match.
		hitState = Animator.StringToHash("Base Layer.Hit");
		doPunchBool = Animator.StringToHash("DoPunch");
	}

	public void RunAnimation()
	{
		anim.SetBool(doPunchBool, true);
	}
	
	// Update is called once per frame
	void Update ()
	{

		// The flag is cleared once the Hit state is reached, so each RunAnimation call plays one
		// punch.
		if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hitState)
		{
			anim.SetBool(doPunchBool, false);
		}
	}
}
