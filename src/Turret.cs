/*
 * Each frame, turns the turret toward where the mouse ray meets a horizontal plane at its height,
 * and fires a bullet on a left-click.
 */
using UnityEngine;

/// <summary>
/// Purpose of this script is to handle the turret realted controls
/// </summary>
public class Turret : MonoBehaviour {
    #region Variables

    public Bullet bulletPrefab;
    public Transform gun;

    #endregion
    #region Updates

    private void Update() {
        // The plane passes through the turret's position, so the aim point stays at turret height.
        Plane groundPlane = new Plane(Vector3.up, transform.position);
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        float rayLength;
        if (groundPlane.Raycast(mouseRay, out rayLength)) {
            Vector3 shootPoint = mouseRay.GetPoint(rayLength);
            Vector3 shootDirection = Vector3.Normalize(shootPoint - transform.position);
            Quaternion shootRotation = Quaternion.LookRotation(shootDirection);

            // Turning is capped at 360 degrees per second, so at 60 fps that is 6 degrees per
            // frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, shootRotation, 360f * Time.deltaTime);

            if (Input.GetMouseButtonDown(0)) {
                bulletPrefab.Spawn(gun.position, gun.rotation);
            }
        }
    }

    #endregion
}
