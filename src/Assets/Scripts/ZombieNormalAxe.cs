/*
 * Runs toward soldiers in its own row and throws its axe once one comes within range. In Run, a
 * held weapon and any soldier closer than range switch it to Shoot. Shoot plays the throw
 * animation, launches the weapon after 0.3 seconds and goes back to Run after 0.4 seconds. Once
 * the weapon is launched, isWeaponAttached is false, so Run never throws again.
 */
using UnityEngine;

public class ZombieNormalAxe : Zombie {

    public Transform weapon;
    public float range;         //到达这段距离时，开始扔斧子

    public override void Awake() {
        base.Awake();

        isHeadBlasted = true;
        isHeavy = false;
        isWeaponAttached = true;
        range = 4f;
    }

    public override void Start() {
        base.Start();
    }

    public override void Update() {
        base.Update();

        switch (state) {

            case State.Run:
                if (isWeaponAttached == true) {
                    for (int i = 0; i < mGeneral.mGameplay.soldierLists[rowNum].Count; i++) {
                        Transform soldier = mGeneral.mGameplay.soldierLists[rowNum][i];
                        // The difference is not absolute, so a soldier to the right of the zombie
                        // gives a negative value and also counts as in range.
                        if (this.transform.position.x - soldier.position.x < range) {
                            ChangeState(State.Shoot);
                            break;
                        }
                    }
                }
                break;
            case State.Shoot:
                bool isExistSoldier = false;
                for (int i = 0; i < mGeneral.mGameplay.soldierLists[rowNum].Count; i++) {
                    Transform soldier = mGeneral.mGameplay.soldierLists[rowNum][i];
                    if (this.transform.position.x - soldier.position.x < range) {
                        isExistSoldier = true;
                    }
                }
                // Returns to Run early if every soldier in the row has left range or the row is
                // empty.
                if (isExistSoldier == false) {
                    ChangeState(State.Run);
                }
                break;
        }
    }

    public override void ChangeState(State newState) {
        base.ChangeState(newState);

        switch (newState) {

            case State.Shoot:
                if (GetComponent<Animation>().isPlaying == true) {      //这里有个bug，动画会停不下来，一停下来等三秒后就会bug，于是用这种方式强制停下来
                    GetComponent<Animation>().Stop();
                }
                GetComponent<Animation>().Play("zombie_throw");
                // With the Default wrap mode the clip plays once instead of looping.
                GetComponent<Animation>()["zombie_throw"].wrapMode = WrapMode.Default;

                state = State.Shoot;

                Invoke("LaunchWeapon", 0.3f);   //与攻击动作同步
                Invoke("ChangeStateRun", 0.4f);

                break;
        }
    }

    /// <summary>
    /// Detaches the axe from the zombie so it moves on its own. Its target point is 5.5 units left
    /// of and 2 units below where it starts, and rowNum is passed so it acts in the zombie's row.
    /// </summary>
    public void LaunchWeapon() {
        isWeaponAttached = false;
        weapon.parent = null;

        weapon.GetComponent<LaunchableWeapon>().OnLaunch(new Vector2(weapon.position.x, weapon.position.y), 
            new Vector2(weapon.position.x - 5.5f, weapon.position.y - 2f), rowNum);
    }

    public void ChangeStateRun() {
        ChangeState(State.Run);
    }
}
