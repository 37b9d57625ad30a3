/*
 * When this barrel strikes another BlastBarrel-tagged object, it spawns a blast collider and
 * particles, removes the struck barrel, lowers both barrel counters and adds 100 points. It also
 * stores a per-level best score. Clearing the last barrel of the batch leads to a stage clear
 * after 1.5 seconds. Wall hits only play a sound.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class BlastBarrel : MonoBehaviour {

    Transform _parent;

    void OnCollisionEnter(Collision target) {
        if (target.gameObject.CompareTag("BlastBarrel")) {
            SoundManager.instance.Sounds[3].Play();
            GameObject blast = Instantiate(VariableManager.instance.BlastObject, target.transform.position, Quaternion.identity);
            // The blast reach varies between 0.9 and 2 units on each hit.
            blast.GetComponent<SphereCollider>().radius = Random.Range(0.9f, 2f);

            GameObject particle = Instantiate(VariableManager.instance.BlastBarrelParticle, this.transform.position, Quaternion.identity);

            // Detaching takes effect at once, while Destroy only completes at the end of the
            // frame.
            target.transform.parent = null;
            Destroy(target.gameObject);
            TheGameController.instance.NumberOfBarrels--;
            TheGameController.instance.TotalBarrels--;

            SpawnController.instance.ResetRBArray();
            // The short delay lets the destroyed barrel disappear before pausable objects are
            // gathered again.
            StartCoroutine(ResetPausableObjects());

            VariableManager.instance.GameplayScore += 100;
            VariableManager.instance.ScoreText.GetComponent<TextMesh>().text = "" + VariableManager.instance.GameplayScore;

            // GetInt returns 0 for a missing key, so a first positive score becomes the record.
            // With 300 points over a stored 200, the record banner shows once per round, and the
            // value is saved on each rise.
            if(VariableManager.instance.GameplayScore > PlayerPrefs.GetInt("Level"+LevelManager.instance.LoadedLevelNumber)) {
                if (!VariableManager.instance.HighScoredOnce) {
                    VariableManager.instance.HighScoredOnce = true;
                    VariableManager.instance.NewRecord.SetActive(true);
                    SoundManager.instance.Sounds[8].Play();
                }
                PlayerPrefs.SetInt("Level" + LevelManager.instance.LoadedLevelNumber, VariableManager.instance.GameplayScore);
            }

            Destroy(blast, 1.5f);
            Destroy(particle, 3f);

            if (TheGameController.instance.NumberOfBarrels == 0) {
                // Random.Range with integers excludes the upper bound, so clip 0, 1 or 2 plays.
                SoundManager.instance.Sounds[6].PlayOneShot(SoundManager.instance.LevelCompleteClip[Random.Range(0, 3)]);
                StartCoroutine(WaitToLoadNewBarrels());
            }
        }else if (target.gameObject.CompareTag("Wall")) {
            SoundManager.instance.Sounds[2].PlayOneShot(SoundManager.instance.WoodHitClip[Random.Range(0, SoundManager.instance.WoodHitClip.Length)]);
        }
    }

    IEnumerator ResetPausableObjects() {
        yield return new WaitForSeconds(0.05f);
        GamePlayController.instance.FindPausableObjects();
    }

    IEnumerator WaitToLoadNewBarrels() {
        yield return new WaitForSeconds(1.5f);
        GamePlayController.instance.StageClear();
    }
}
