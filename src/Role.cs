/*
 * Loads a role's animated model from a bundle and drives it on the map: tweened jumps with camera
 * follow, left/right facing, and sound cues. InitRole must run before the other methods, because
 * they use the animator and roleElement it sets.
 */
using UnityEngine;
using DG.Tweening;
using Zalvora.Common;
using Zalvora.XlsxReader;

public class Role : MonoBehaviour {
    public Transform transform;
    Animator animator;
    Vector3 roleImageScale;
    RoleElement roleElement;
    /// <summary>
    /// A value of -1 means no role is loaded yet.
    /// </summary>
    int m_RoleId = -1;

    void Start() {

    }

    void Update() {

    }

    public void InitRole(int role_id) {
        // The model is reloaded only when none exists or the id changes, so repeating an id keeps
        // the current model.
        if (animator == null || role_id != m_RoleId) {
            if (animator != null) {
                Destroy(animator.gameObject);
            }
            m_RoleId = role_id;
            animator = AssetsBundleManager.instance.GetGameObject("Role" + TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[role_id].PrefabName, "Game", false).GetComponent<Animator>();
            animator.transform.SetParent(transform);
            animator.transform.localPosition = Vector3.zero;
            animator.transform.localScale = Vector3.one;
            animator.transform.localEulerAngles = Vector3.zero;

            roleElement = animator.gameObject.GetComponent<RoleElement>();
            // The original scale is kept so flipping never compounds: for example, x 0.8 becomes
            // -0.8 when facing left.
            roleImageScale = roleElement.playerImage.localScale;
        }
    }

    public void ChangeRolePosition(Vector3 pos) {
        GoJump();
        transform.DOMove(pos, MapManager.JUMP_DELAY_TIME, false);
        // The camera gets the destination at once, while the tween takes JUMP_DELAY_TIME.
        GameManager.Instance.m_CameraManager.SetTargetPosition(pos);
    }

    public void ChangeRoleDirection(bool toRight) {
        roleElement.playerImage.localScale = new Vector3((toRight ? 1 : -1) * roleImageScale.x, roleImageScale.y, roleImageScale.z);
    }

    public void GoJump() {
        animator.Play("jump", 0, 0f);
    }

    public void GoDrop() {
        AudioManager.instance.PlayAudio("fall", false);
    }

    public void GoCollision() {
        AudioManager.instance.PlayAudio("hit", false);
    }

    public void GoSuccess() {
        AudioManager.instance.PlayAudio("change", false);
    }
}
