/*
 * Spawns the game's projectiles, beams and moving "Hat" objects from prefab arrays assigned on
 * this asset, and schedules timed waves of them. Every spawn goes through Unity's Instantiate with
 * identity rotation, parents the result under ResourceScript.projectileContainer, and then sets
 * velocity, scale, rotation or fields on attached scripts. The IEnumerator methods are coroutines,
 * and a ScriptableObject cannot start coroutines itself, so a MonoBehaviour must pass them to
 * StartCoroutine. Most wave coroutines add one to the static momentanAktiv counter when they start
 * and subtract one on their final iteration, which lets outside code see how many counted waves
 * are still spawning.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;


/// <summary>
/// Adds a "Projektil" entry to Unity's Assets &gt; Create menu, so the prefab arrays below are
/// filled on a saved asset in the Inspector rather than in code.
/// </summary>
[CreateAssetMenu(fileName = "Projektil", menuName = "Projektil", order = 51)]

public class Projektil : ScriptableObject
{
    /// <summary>
    /// Prefabs selected by projektilArt and by Konstanten indices such as KOLLISION, HAT, WARN_HAT
    /// and VERFOLGUNG; an index past the end throws IndexOutOfRangeException at Instantiate.
    /// </summary>
    public Rigidbody2D[] projektilRigidbody;
    /// <summary>
    /// Beam prefabs, indexed separately by welcherSprite or welcher; each is expected to carry a
    /// StrahlScript, because SpawnStrahl writes fields on it.
    /// </summary>
    public Rigidbody2D[] strahl;
    /// <summary>
    /// Static, so one count is shared by every asset instance and survives scene changes; waves
    /// that finish add and remove one each, so the value settles back to where it began.
    /// </summary>
    public static int momentanAktiv = 0;
    /// <summary>
    /// Base spawn used by nearly every other method: clones the chosen prefab at ursprung and
    /// assigns richtung directly as velocity in units per second, so the caller's vector length is
    /// the speed.
    /// </summary>
    public Rigidbody2D Spawn(int projektilArt, Vector2 ursprung, Vector2 richtung)
    {
        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[projektilArt], ursprung, Quaternion.identity, ResourceScript.projectileContainer);

        projektil1.velocity = richtung;
        return projektil1;
    }

    /// <summary>
    /// Always uses the KOLLISION prefab no matter what the caller wants, and passes
    /// anzahlKollisionen to its Kollisions_Projektilscript, which must be present or GetComponent
    /// returns null and the call throws.
    /// </summary>
    public Rigidbody2D SpawnKollisionen(Vector2 ursprung, Vector2 richtung, int anzahlKollisionen)
    {
        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.KOLLISION], ursprung, Quaternion.identity, ResourceScript.projectileContainer);

        projektil1.velocity = richtung;
        projektil1.GetComponent<Kollisions_Projektilscript>().setKollisionen(anzahlKollisionen);
        return projektil1;
    }

    /// <summary>
    /// Same as Spawn but enlarges the clone: prefab x and y scale are multiplied by 1.3 (a 1×1
    /// prefab becomes 1.3×1.3) and z is set to 1.
    /// </summary>
    public Rigidbody2D SpawnFett(int projektilArt, Vector2 ursprung, Vector2 richtung)
    {
        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[projektilArt], ursprung, Quaternion.identity, ResourceScript.projectileContainer);

        projektil1.velocity = richtung;
        projektil1.GetComponent<Transform>().localScale = new Vector3(projektil1.GetComponent<Transform>().localScale.x * 1.3f, projektil1.GetComponent<Transform>().localScale.y * 1.3f, 1);
        return projektil1;
    }

    /// <summary>
    /// Fires wieOft identical shots from one point with the same velocity, abstand seconds apart.
    /// </summary>
    public IEnumerator SpawnCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung, Vector2 richtung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {

            Spawn(projektilArt, ursprung, richtung);
            // The decrement runs on the last shot, before the trailing wait, so the counter drops
            // as soon as the final projectile exists rather than abstand seconds later.
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Each shot enters from a randomly chosen screen edge, with a random offset along that edge
    /// and a slightly random heading into the play area.
    /// </summary>
    public IEnumerator SpawnEverywhereCoroutine(int projektilArt, int wieOft, float abstand)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            // A float in [0,3) splits into three roughly equal bands: above 2 spawns at the top (y
            // 7) heading down, 1 to 2 spawns on the left (x −9) heading right, and the rest spawns
            // at the bottom (y −4.3) heading up.
            float orientation = Random.Range(0f, 3f);
            Vector2 ursprung;
            Vector2 richtung;

            if (orientation > 2f) { ursprung = new Vector2(Random.Range(-5f, 2f), 7); richtung = new Vector2(Random.Range(-2f,1f), -5); }
            else if (orientation > 1f) { ursprung = new Vector2(-9f, Random.Range(-5f, 5f)); richtung = new Vector2(5f, Random.Range(-2.5f, 2.5f)); }
            else { ursprung = new Vector2(Random.Range(-5f, 2f), -4.3f); richtung = new Vector2(Random.Range(-2f, 1f), 5); }
            Spawn(projektilArt, ursprung, richtung);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }
    /// <summary>
    /// Overload taking a speed instead of a velocity: shots always travel left at geschwindigkeit,
    /// with a random vertical part.
    /// </summary>
    public IEnumerator SpawnCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung, float geschwindigkeit)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            float random = Random.Range(-5f, 5f);
            // For KOLLISION shots a nearly flat angle (|random| below 0.8) is drawn once more; the
            // second draw is used as is, even if it falls in the same band.
            if (random < 0.8 && random > -0.8 && projektilArt == Konstanten.KOLLISION) { random = Random.Range(-5f, 5f); }
            // Vertical speed is random/6 of the horizontal speed, so with geschwindigkeit 6 the
            // velocity is (−6, y) with y anywhere in [−5, 5].
            Spawn(projektilArt, ursprung, new Vector2(geschwindigkeit * -1f, random * geschwindigkeit / 6f));
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Each shot scales x and y of richtung independently by a random factor from 0.5 to 2, so both
    /// speed and angle vary; the spawned body is then turned −30° about z.
    /// </summary>
    public IEnumerator SpawnCoroutineVector2(int projektilArt, int wieOft, float abstand, Vector2 ursprung, Vector2 richtung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            Spawn(projektilArt, ursprung, richtung * new Vector2(Random.Range(0.5f, 2f), Random.Range(0.5f, 2f))).transform.Rotate(new Vector3(0, 0, -30));
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Drops shots from high above (y 17) with x from −1 to 2, falling at geschwindigkeit and
    /// drifting left by up to 4/6 of that speed; with geschwindigkeit 6 the horizontal part lies
    /// between 0 and −4.
    /// </summary>
    public IEnumerator SpawnCoroutineOben(int projektilArt, int wieOft, float abstand, float geschwindigkeit)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            Spawn(projektilArt, new Vector2(Random.Range(-1f, 2), 17), new Vector2(Random.Range(0, -4f) * geschwindigkeit / 6f, - geschwindigkeit));
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Fires a fixed three-way fan leftward: velocities (−7, 5), (−7, 0) and (−7, −5).
    /// </summary>
    public void SpawnScatter(int projektilArt, Vector2 ursprung)
    {
        for(int i = 0; i<3; i++) {
            Spawn(projektilArt, ursprung, new Vector2(-7f, 5f - i * 5));
        }
    }
    /// <summary>
    /// With kollisionen above 0, fires three KOLLISION shots at horizontal speed `speed` and a
    /// random whole-number vertical speed from −3 to 2, because the int overload of Random.Range
    /// excludes its maximum; projektilArt and the fan shape are then ignored. Otherwise it fires
    /// the same fan as the overload above, and speed is unused.
    /// </summary>
    public void SpawnScatter(int projektilArt, Vector2 ursprung, float speed, int kollisionen)
    {
        for (int i = 0; i < 3; i++)
        {
            if (kollisionen > 0)
            {
                SpawnKollisionen(ursprung, new Vector2(speed, Random.Range(-3, 3)), kollisionen);
            } else Spawn(projektilArt, ursprung, new Vector2(-7f, 5f - i * 5));
        }
    }

    /// <summary>
    /// Repeats the fixed three-way fan wieOft times, abstand seconds apart, counted in
    /// momentanAktiv.
    /// </summary>
    public IEnumerator SpawnScatterCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {           
            SpawnScatter(projektilArt, ursprung);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Only KOLLISION shots get the collision count and a negated speed, so a positive speed sends
    /// them left; every other type is passed kollisionen 0 and falls back to the fixed fan.
    /// </summary>
    public IEnumerator SpawnScatterCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung, float speed, int kollisionen)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            if (projektilArt == Konstanten.KOLLISION) { SpawnScatter(projektilArt, ursprung, (-speed), kollisionen); }
            else SpawnScatter(projektilArt, ursprung, (speed), 0);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Fan of three shots like SpawnScatter but a little faster (x −8), and each clone's scale is
    /// overwritten to 6 in x and y instead of being multiplied from the prefab's scale.
    /// </summary>
    public IEnumerator SpawnFetterScatterCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung) //macht grooosse scatter 
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                Transform scatter = Spawn(projektilArt, ursprung, new Vector2(-8f, 5f - j * 5)).transform;
                scatter.localScale = new Vector3(6, 6);
            }
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Six leftward shots spread downward from y 5, with each step stretched by a random 1.0–1.2;
    /// for i = 5 the vertical speed lands between −4 and −5.8, so the spacing between shots varies
    /// every call.
    /// </summary>
    public void SpawnAusschluss(int projektilArt, Vector2 ursprung)
    {
        for (int i = 0; i < 6; i++)
        {
            Spawn(projektilArt, ursprung, new Vector2(-5.5f, 5f - i * 1.8f * Random.Range(1f, 1.2f)));
        }
    }

    /// <summary>
    /// Same six-shot spread but always with the VERFOLGUNG prefab, writing inaktivDauer into its
    /// Verfolgungs_StoppScript.zeit; that component must exist on the prefab.
    /// </summary>
    public void SpawnAusschluss(float inaktivDauer, Vector2 ursprung)
    {
        for (int i = 0; i < 6; i++)
        {
            Spawn(Konstanten.VERFOLGUNG, ursprung, new Vector2(-5.5f, 5f - i * 1.8f * Random.Range(1f, 1.2f))).GetComponent<Verfolgungs_StoppScript>().zeit = inaktivDauer;
        }
    }

    /// <summary>
    /// Unlike most waves, the wait comes before each volley, so the first volley appears abstand
    /// seconds after start and the counter drops right after the last volley with no trailing
    /// delay.
    /// </summary>
    public IEnumerator SpawnAusschlussCoroutine(int projektilArt, int wieOft, float abstand, Vector2 ursprung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            yield return new WaitForSeconds(abstand);
            SpawnAusschluss(projektilArt, ursprung);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
        }
    }

    /// <summary>
    /// Same wait-then-spawn order as SpawnAusschlussCoroutine, using the VERFOLGUNG overload of
    /// SpawnAusschluss.
    /// </summary>
    public IEnumerator SpawnVerfolgungsAusschlussCoroutine(int wieOft, float abstand, float inaktivDauer, Vector2 ursprung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            yield return new WaitForSeconds(abstand);
            SpawnAusschluss(inaktivDauer, ursprung);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
        }
    }

    /// <summary>
    /// Creates a beam, writes dauer and the movement mode `move` to its StrahlScript, and leaves
    /// inaktivDauer at the prefab's value.
    /// </summary>
    public Rigidbody2D SpawnStrahl(int welcherSprite, int welcherMove, float anfangsRotation, Vector2 ursprung, float dauer)
    {
        Rigidbody2D laser = Instantiate(strahl[welcherSprite], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        laser.GetComponent<StrahlScript>().dauer = dauer;
        // The clone starts with identity rotation, so this relative rotate turns into an absolute
        // z angle in degrees.
        laser.transform.Rotate(new Vector3(0f, 0f, anfangsRotation));
        laser.GetComponent<StrahlScript>().move = welcherMove;
        return laser;
    }

    /// <summary>
    /// Overload that sets inaktivDauer instead of move, so move keeps the prefab's value.
    /// </summary>
    public Rigidbody2D SpawnStrahl(int welcher, float anfangsRotation, Vector2 ursprung, float dauer, float inaktivDauer)
    {
        Rigidbody2D laser = Instantiate(strahl[welcher], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        laser.GetComponent<StrahlScript>().dauer = dauer;
        laser.GetComponent<StrahlScript>().inaktivDauer = inaktivDauer;
        laser.transform.Rotate(new Vector3(0, 0, anfangsRotation));
        return laser;
    }

    /// <summary>
    /// Like the overload above, but with a random starting angle from −40° to 40°.
    /// </summary>
    public Rigidbody2D SpawnStrahlRandom(int welcher, float dauer, float inaktivDauer, Vector2 ursprung)
    {
        Rigidbody2D laser = Instantiate(strahl[welcher], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        laser.GetComponent<StrahlScript>().dauer = dauer;
        laser.GetComponent<StrahlScript>().inaktivDauer = inaktivDauer;
        laser.transform.Rotate(new Vector3(0f, 0f, Random.Range(-40f, 40f)));
        return laser;
    }

    /// <summary>
    /// Fires maenge beams from one point, each turned zusatzRotation further than the last; with
    /// anfangsRotation 10, zusatzRotation 15 and maenge 3 the angles are 10°, 25° and 40°. maenge
    /// is a float, checked against the integer counter.
    /// </summary>
    public IEnumerator SpawnStrahlCoroutine(int welcherSprite, float maenge, float zeitAbstand, float zusatzZeitAbstand, float anfangsRotation, float zusatzRotation, float dauer, Vector2 ursprung)
    {
        momentanAktiv += 1;
        // One extra delay before the first beam; the counter is already raised during it.
        yield return new WaitForSeconds(zusatzZeitAbstand);
        for (int i = 0; i < maenge; i++)
        {
            // Movement mode 0 is passed explicitly, so these beams use StrahlScript's move 0
            // behaviour.
            SpawnStrahl(welcherSprite, 0,anfangsRotation + i * zusatzRotation, ursprung, dauer);
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Fires maenge beams at independent random angles via SpawnStrahlRandom, zeitAbstand seconds
    /// apart.
    /// </summary>
    public IEnumerator SpawnStrahlRandomCoroutine(int welcherSprite, float maenge, float zeitAbstand, float dauer, float inaktivDauer, Vector2 ursprung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < maenge; i++)
        {
            SpawnStrahlRandom(welcherSprite, dauer, inaktivDauer, ursprung);
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Spawns one beam in move mode 1 and keeps turning it until it is destroyed; Unity's
    /// overloaded == makes a destroyed body compare equal to null, which ends the loop.
    /// </summary>
    public IEnumerator SpawnStrahlBewegungCoroutine(int welcherSprite, float anfangsrotation, float rotationsGeschw, float dauer, Vector2 ursprung)
    {
        Rigidbody2D strahl = SpawnStrahl(welcherSprite, 1, anfangsrotation, ursprung, dauer);
        while (strahl != null)
        {
            // Each step turns rotationsGeschw × deltaTime × 20 degrees; at 60 fps (deltaTime ≈
            // 0.0167) and rotationsGeschw 3 that is about 1° per step, and the sign sets the
            // direction.
            strahl.transform.Rotate(0f, 0f, rotationsGeschw * Time.deltaTime * 20f);
            // 0.016 s is about one frame at 60 fps; WaitForSeconds never resumes within the same
            // frame, so this gives at most one rotation step per frame.
            yield return new WaitForSeconds(0.016f);
        }
    }

    /// <summary>
    /// Drops vertical beams (rotated 90°) from y 10 near the player's x; the player object is
    /// looked up once by its "Player" tag, and its position is read again for every beam.
    /// </summary>
    public IEnumerator SpawnStrahlObenCoroutine(int welcher, float maenge, float zeitAbstand, float dauer, float inaktivDauer)
    {
        momentanAktiv += 1;
        GameObject player;
        player = GameObject.FindGameObjectWithTag("Player");
        for (int i = 0; i < maenge; i++)
        {
            // The random offset is a fraction of the player's x itself, so the spread grows with
            // distance from x 0: at x 3 the beam lands between about 1.99 and 4.01, and at x 0 it
            // is always exactly 0.
            SpawnStrahl(welcher, 90f, new Vector2(player.transform.position.x  + player.transform.position.x * Random.Range(-0.33f, 0.33f), 10), dauer, inaktivDauer); //karthesy aufpassen
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Each volley places up to seven vertical beams at x 0, −1.4, … −8.4, leaving one slot out as
    /// a gap.
    /// </summary>
    public IEnumerator SpawnStrahlAusschlussCoroutine(int welcher, float maenge, float zeitAbstand, float dauer, float inaktivDauer)
    {
        momentanAktiv += 1;
        float ausnahme = 0;
        for (int i = 0; i < maenge; i++)
        {
            // The int overload excludes 6, so the gap is one of slots 1–5 and never the outermost
            // beam at x 0 or x −8.4.
            ausnahme = Random.Range(1, 6);
            for (float j = 0; j < 7; j++)
            {
                // The float j is compared exactly against a whole number, which works because both
                // hold small integers; with ausnahme 3, no beam appears at x −4.2.
                if (j != ausnahme) { SpawnStrahl(welcher, 90f, new Vector2(j * -1.4f, 10), dauer, inaktivDauer); }//karthesy aufpassen
            }
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Same angle stepping as the earlier SpawnStrahlCoroutine, but through the overload that sets
    /// inaktivDauer and leaves move at the prefab's value.
    /// </summary>
    public IEnumerator SpawnStrahlCoroutine(int welcher, float maenge, float zeitAbstand, float zusatzZeitAbstand, float anfangsRotation, float zusatzRotation, float dauer, float inaktivDauer, Vector2 ursprung)
    {
        momentanAktiv += 1;
        yield return new WaitForSeconds(zusatzZeitAbstand);
        for (int i = 0; i < maenge; i++)
        {
            SpawnStrahl(welcher, anfangsRotation + i * zusatzRotation, ursprung, dauer, inaktivDauer);
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Fires beams from a fixed origin at an angle computed from the player's current position on
    /// each iteration.
    /// </summary>
    public IEnumerator SpawnStrahlVerfolgungCoroutine(int welcher, float maenge, float zeitAbstand, float dauer, float inaktivDauer, Vector2 ursprung)
    {
        momentanAktiv += 1;
        GameObject player;
        player = GameObject.FindGameObjectWithTag("Player");
        for (int i = 0; i < maenge; i++)
        {
            // The angle falls 7.5° per unit of player height, plus a random term of up to half the
            // player's x; a player at (4, 2) gives −15° ± 2°.
            float anzielungswinkel = player.transform.position.y * (-7.5f) + player.transform.position.x * Random.Range(-0.5f, 0.5f);
            SpawnStrahl(welcher, anzielungswinkel, ursprung, dauer, inaktivDauer);
            if (i == maenge - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(zeitAbstand);
        }
    }

    /// <summary>
    /// Spawns one beam and steps its absolute z angle every frame, clockwise or counterclockwise;
    /// move mode 2 re-draws the direction every 50 steps, while other modes keep the first
    /// direction for the beam's whole life.
    /// </summary>
    public IEnumerator SpawnSpinningStrahl(int welcherSprite, int welcherMove, float anfangsRotation, Vector2 ursprung, float dauer)
    {
        Rigidbody2D strahl = SpawnStrahl(welcherSprite, welcherMove, anfangsRotation, ursprung, dauer);
        float frequency = 1f;
        // For mode 2, rounds/frequency is a whole number every 50 steps (including step 0), which
        // is when the direction is re-rolled; with frequency 1 the test would pass every step, but
        // the re-roll also requires mode 2.
        if (welcherMove == 2) { frequency = 50f; }
        float spin = 0;
        float rounds = 0;
        float consistent = 0;
        bool clockwise = true;
        // rng above 5 means increasing angle, and 5 or below means decreasing; clockwise records
        // only the starting choice and is never changed afterwards.
        float rng = Random.Range(0f, 10f);
        if (rng > 5) { clockwise = false; }
        // The loop ends once the beam is gone.
        while (strahl)
        {
            // Mathf.Approximately is used because rounds/frequency is a float division; rounds
            // counts up in whole steps, so the test is true exactly at multiples of frequency.
            if (Mathf.Approximately(rounds / frequency, Mathf.Round(rounds / frequency)) && welcherMove == 2)
            {
                // consistent counts steps since the beam last turned against its starting
                // direction. Past 200 steps the re-roll favours switching (5 of 7 parts of the
                // range land on the other side); otherwise it favours staying, using the same
                // ranges the other way round.
                if (consistent > 200) { if (rng > 5f) { rng = Random.Range(0f, 7f); } else { rng = Random.Range(3f, 10f); } }
                else { if (rng > 5f) { rng = Random.Range(3f, 10f); } else { rng = Random.Range(0f, 7f); } }

            }
            // Steps are 0.8° per loop, doubled to 1.6° for move mode 1; spin accumulates freely,
            // and eulerAngles wraps it when the rotation is applied.
            if (rng > 5f)
            {
                if (clockwise)
                {
                    consistent = 0;
                }
                spin += 0.8f; if (welcherMove == 1) { spin += 0.8f; }
            }
            else
            {
                if (!clockwise)
                {
                    consistent = 0;
                }
                spin -= 0.8f; if (welcherMove == 1) { spin -= 0.8f; }
            }
            consistent++;
            rounds++;
            strahl.transform.eulerAngles = new Vector3(0, 0, spin);
            // Half a frame's time is always shorter than a frame, so this resumes on the next
            // frame, giving one spin step per rendered frame.
            yield return new WaitForSeconds(Time.deltaTime / 2);
        }
    }

    /// <summary>
    /// Creates a HAT and a WARN_HAT at the same point with the same horizontal sine pattern, the
    /// warning moving 1.5× faster so it runs ahead along the same path; the HAT is returned.
    /// </summary>
    public Rigidbody2D SpawnHatSinusH(float moveSpeed, float frequency, float magnitude, Vector2 ursprung)
    {

        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        projektil1.GetComponent<Hat_Projektilscript>().StartSinusH(moveSpeed, frequency, magnitude);
        Rigidbody2D warnung = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        warnung.GetComponent<Hat_Projektilscript>().StartSinusH(moveSpeed * 1.5f, frequency, magnitude);
        return projektil1;
    }

    /// <summary>
    /// Vertical counterpart: here the HAT gets moveSpeed and the WARN_HAT 1.2×, and the returned
    /// body is the WARN_HAT instance, because the local names are swapped compared with the other
    /// Hat methods.
    /// </summary>
    public Rigidbody2D SpawnHatSinusV(float moveSpeed, float frequency, float magnitude, Vector2 ursprung)
    {
        Rigidbody2D warnung = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        warnung.GetComponent<Hat_Projektilscript>().StartSinusV(moveSpeed, frequency, magnitude);
        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        projektil1.GetComponent<Hat_Projektilscript>().StartSinusV(moveSpeed * 1.2f, frequency, magnitude);
        return projektil1;
    }

    /// <summary>
    /// Zigzag pair: xWeite and yWeite go straight to StartZigzag, and the warning again moves 1.5×
    /// faster.
    /// </summary>
    public Rigidbody2D SpawnHatZigzag(float moveSpeed, float xWeite, float yWeite, Vector2 ursprung)
    {

        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        projektil1.GetComponent<Hat_Projektilscript>().StartZigzag(moveSpeed, xWeite, yWeite);
        Rigidbody2D warnung = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        warnung.GetComponent<Hat_Projektilscript>().StartZigzag(moveSpeed*1.5f, xWeite, yWeite);
        return projektil1;
    }

    public Rigidbody2D SpawnHatZigzagRandom(float moveSpeed, float xWeite, float yWeite, Vector2 ursprung)
    {
        // Keeps the caller's x but replaces y with a random value from −5 to 0.5, used for both
        // the HAT and its warning so they start together.
        Vector3 randomPosition = new Vector3(ursprung.x, Random.Range(-5, 0.5f));
        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], randomPosition, Quaternion.identity, ResourceScript.projectileContainer);
        projektil1.GetComponent<Hat_Projektilscript>().StartZigzag(moveSpeed, xWeite, yWeite);
        Rigidbody2D warnung = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], randomPosition, Quaternion.identity, ResourceScript.projectileContainer);
        warnung.GetComponent<Hat_Projektilscript>().StartZigzag(moveSpeed * 1.5f, xWeite, yWeite);
        return projektil1;
    }

    /// <summary>
    /// Spawns a single object, HAT or WARN_HAT depending on warn, so a coroutine can place the
    /// warning and the real hat at different times.
    /// </summary>
    public Rigidbody2D SpawnHatBlumenCircle(bool warn, float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        Rigidbody2D projektil1;
        if (warn == false) { projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        else { projektil1 = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        projektil1.GetComponent<Hat_Projektilscript>().StartBlumenCircle(moveSpeed, height, width,ursprung, lifetime, isShrinking, maxSize, minSize);
        return projektil1;
    }

    /// <summary>
    /// Each cycle spawns the warning version, waits a fixed 0.5 s, spawns the real one on the same
    /// path, then waits abstand, so cycles are 0.5 + abstand seconds apart.
    /// </summary>
    public IEnumerator SpawnHatBlumenCircleCoroutine(int wieOft, float abstand, Vector2 ursprung, float moveSpeed, float height, float width, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatBlumenCircle(true, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            yield return new WaitForSeconds(0.5f);
            SpawnHatBlumenCircle(false, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Same warning-then-hat timing as SpawnHatBlumenCircleCoroutine, using the circle pattern.
    /// </summary>
    public IEnumerator SpawnHatCircleCoroutine(int wieOft, float abstand, Vector2 ursprung, float moveSpeed, float height, float width, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatCircle(true, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            yield return new WaitForSeconds(0.5f);
            SpawnHatCircle(false, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Picks the prefab by warn and starts the plain circle pattern with the same parameters as the
    /// flower variant.
    /// </summary>
    public Rigidbody2D SpawnHatCircle(bool warn, float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        Rigidbody2D projektil1;
        if (warn == false) { projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        else { projektil1 = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        projektil1.GetComponent<Hat_Projektilscript>().StartCircle(moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
        return projektil1;
    }

    /// <summary>
    /// Picks the prefab by warn and starts StartHEKG on it.
    /// </summary>
    public Rigidbody2D SpawnHatHorizontalEKG(bool warn, float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        Rigidbody2D projektil1;
        if (warn == false) { projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        else { projektil1 = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        projektil1.GetComponent<Hat_Projektilscript>().StartHEKG(moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
        return projektil1;
    }

    /// <summary>
    /// Warning first, real hat 0.5 s later, then abstand, repeated wieOft times.
    /// </summary>
    public IEnumerator SpawnHatHorizontalEKGCoroutine(int wieOft, float abstand, Vector2 ursprung, float moveSpeed, float height, float width, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatHorizontalEKG(true, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            yield return new WaitForSeconds(0.5f);
            SpawnHatHorizontalEKG(false, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Picks the prefab by warn and starts StartVEKG on it.
    /// </summary>
    public Rigidbody2D SpawnHatVertikalEKG(bool warn, float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        Rigidbody2D projektil1;
        if (warn == false) { projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        else { projektil1 = Instantiate(projektilRigidbody[Konstanten.WARN_HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer); }
        projektil1.GetComponent<Hat_Projektilscript>().StartVEKG(moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
        return projektil1;
    }
    /// <summary>
    /// Warning first, real hat 0.5 s later, then abstand, repeated wieOft times.
    /// </summary>
    public IEnumerator SpawnHatVertikalEKGCoroutine(int wieOft, float abstand, Vector2 ursprung, float moveSpeed, float height, float width, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatVertikalEKG(true, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            yield return new WaitForSeconds(0.5f);
            SpawnHatVertikalEKG(false, moveSpeed, height, width, ursprung, lifetime, isShrinking, maxSize, minSize);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Single HAT without a warning; whatDirection is passed unchanged to StartUpAndDown.
    /// </summary>
    public Rigidbody2D SpawnHatUpAndDown(float waitTime, float height, Vector2 ursprung, float lifetime, string whatDirection)
    {

        Rigidbody2D projektil1 = Instantiate(projektilRigidbody[Konstanten.HAT], ursprung, Quaternion.identity, ResourceScript.projectileContainer);
        projektil1.GetComponent<Hat_Projektilscript>().StartUpAndDown(waitTime, height, ursprung, lifetime, whatDirection);
        return projektil1;
    }

    /// <summary>
    /// whatMovement is a float code matched by exact comparison: 1 horizontal sine, 2 vertical
    /// sine, 3 zigzag, and both 5 and 6 random-height zigzag. Any other value spawns nothing, but
    /// the iteration, the wait and the counter still run.
    /// </summary>
    public IEnumerator SpawnHatCoroutine(int wieOft, float abstand, Vector2 ursprung, float moveSpeed, float frequency, float magnitude, float whatMovement)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            if (whatMovement == 1f) { SpawnHatSinusH(moveSpeed, frequency, magnitude, ursprung); } 
            if (whatMovement == 2f) { SpawnHatSinusV(moveSpeed, frequency, magnitude, ursprung); }
            // For the zigzag codes, frequency and magnitude are passed as xWeite and yWeite.
            if (whatMovement == 3f) { SpawnHatZigzag(moveSpeed, frequency, magnitude, ursprung); }
            if (whatMovement == 5f) { SpawnHatZigzagRandom(moveSpeed, frequency, magnitude, ursprung); }
            if (whatMovement == 6f) { SpawnHatZigzagRandom(moveSpeed, frequency, magnitude, ursprung); }
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Aims HATs at the player at 0.75 scale; this wave does not touch momentanAktiv, so it is
    /// invisible to the counter.
    /// </summary>
    public IEnumerator SpawnNormalHatCoroutine(Vector2 ursprung, float abstand, float wieOft)
    {
        for (int i = 0; i < wieOft; i++)
        {
            SpawnProjektilToPlayer(Konstanten.HAT, ursprung, 0, new Vector2(0.75f, 0.75f));
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Same as above but forwards inaccuracy and speed, which go into the six-argument
    /// SpawnProjektilToPlayer.
    /// </summary>
    public IEnumerator SpawnNormalHatCoroutine(Vector2 ursprung, float abstand, float wieOft, float inaccuracy, float speed)
    {
        for (int i = 0; i < wieOft; i++)
        {
            SpawnProjektilToPlayer(Konstanten.HAT, ursprung, 0, new Vector2(0.75f, 0.75f),inaccuracy, speed);
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Horizontal sine hats always start at x 7, at a random height between rangeUp and rangeDown.
    /// </summary>
    public IEnumerator SpawnRandomHatHorizontalCoroutine(int wieOft, float abstand, float moveSpeed, float frequency, float magnitude, float rangeUp, float rangeDown)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatSinusH(moveSpeed, frequency, magnitude, new Vector2(7f, Random.Range(rangeUp, rangeDown)));
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Vertical sine hats always start at y 5, at a random x between rangeLeft and rangeRight.
    /// </summary>
    public IEnumerator SpawnRandomHatVertikalCoroutine(int wieOft, float abstand, float moveSpeed, float frequency, float magnitude, float rangeLeft, float rangeRight)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnHatSinusV(moveSpeed, frequency, magnitude, new Vector2(Random.Range(rangeLeft, rangeRight), 5));
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Fires enlarged shots from two lanes, ursprung and 1 unit below it, picking the lane at
    /// random with a bias that breaks up long runs in the same lane; this wave is not counted in
    /// momentanAktiv.
    /// </summary>
    public IEnumerator SpawnBullet(int projektilArt, int wieOft, float abstand, Vector2 ursprung, Vector2 richtung)
    {
        bool isUp = false;
        float upNumber = 10;
        float downNumber = 0;

        for (int i = 0; i < wieOft; i++)
        {
            // Starting from the range 0–10, each lane has about a 50% chance; the float Range
            // includes its maximum.
            if (Random.Range(downNumber, upNumber) > 5) 
            { 
                if (isUp == false) {
                    upNumber = 10;
                    downNumber = 0;
                }
                isUp = true;
                // Each further upper shot lowers the top of the range. After five upper shots in a
                // row the range is 0–5, so the next pick cannot exceed 5 and must go to the lower
                // lane.
                upNumber -= 1;
                SpawnFett(projektilArt, ursprung, richtung); 
            }
            else { 
                if (isUp == true)
                {
                    upNumber = 10;
                    downNumber = 0;
                }
                isUp = false;
                // Each further lower shot raises the bottom of the range, making the upper lane
                // ever more likely; after five lower shots the range is 5–10, and the next shot
                // practically always switches.
                downNumber += 1;
                SpawnFett(projektilArt, ursprung + new Vector2(0f, -1f), richtung); 
            }
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Repeats the three-argument aimed shot wieOft times, counted in momentanAktiv.
    /// </summary>
    public IEnumerator SpawnProjekilToPlayer(int projektilArt, int wieOft, float abstand, Vector2 ursprung, int anzahlKollisionen)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnProjektilToPlayer(projektilArt, ursprung, anzahlKollisionen);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }
    /// <summary>
    /// Repeats the scaled, randomised aimed shot wieOft times, counted in momentanAktiv.
    /// </summary>
    public IEnumerator SpawnProjekilToPlayer(int projektilArt, int wieOft, float abstand, Vector2 ursprung, int anzahlKollisionen, Vector2 localScale, float inaccuracy, float speed)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnProjektilToPlayer(projektilArt, ursprung, anzahlKollisionen, localScale, inaccuracy, speed);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }
    
    /// <summary>
    /// Aims at the player's position at the moment of firing; the player object is looked up by its
    /// "Player" tag on every call.
    /// </summary>
    public Rigidbody2D SpawnProjektilToPlayer(int projektilArt, Vector2 ursprung, int anzahlKollisionen)
    {
        GameObject player;

        player = GameObject.FindGameObjectWithTag("Player");
        // Subtracting gives the Vector3 offset to the player; assigning it to a Vector2 drops z.
        Vector2 richtung = player.transform.position - new Vector3(ursprung.x, ursprung.y, 0f); //karthesy
        // Velocity is 0.8 × offset, so if nothing else changes it the shot covers the offset in
        // 1.25 s. From (5, 0) toward a player at (−3, 2): offset (−8, 2), velocity (−6.4, 1.6).
        richtung = richtung * new Vector2(0.8f, 0.8f);
        if (projektilArt == Konstanten.KOLLISION) { return SpawnKollisionen(ursprung, richtung, anzahlKollisionen); }
        if (projektilArt == Konstanten.HAT) {
            // For HAT, a WARN_HAT is launched first along the same line at 1.2× speed so it
            // arrives ahead of the hat.
            Spawn(Konstanten.WARN_HAT, ursprung, richtung * 1.2f);
            return Spawn(projektilArt, ursprung, richtung); }
        return Spawn(projektilArt, ursprung, richtung);
    }
    /// <summary>
    /// Same aiming as the overload above, and the chosen projectile, and for HAT also its warning,
    /// has its x and y scale multiplied component-wise by localScale.
    /// </summary>
    public Rigidbody2D SpawnProjektilToPlayer(int projektilArt, Vector2 ursprung, int anzahlKollisionen, Vector2 localScale)
    {
        GameObject player;

        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 richtung = player.transform.position - new Vector3(ursprung.x, ursprung.y, 0f); //karthesy
        richtung = richtung * new Vector2(0.8f, 0.8f);
        Rigidbody2D projektil;
        if (projektilArt == Konstanten.KOLLISION) { projektil = SpawnKollisionen(ursprung, richtung, anzahlKollisionen); }
        else if (projektilArt == Konstanten.HAT) {
            Transform localScaleF = Spawn(Konstanten.WARN_HAT, ursprung, richtung * 1.2f).transform;
            localScaleF.localScale = localScaleF.localScale * localScale;
            projektil = Spawn(projektilArt, ursprung, richtung);
        }
        else projektil = Spawn(projektilArt, ursprung, richtung);
        Transform localScaleT = projektil.transform;
        // Scaling is applied after the type branch, so KOLLISION shots are enlarged too.
        localScaleT.localScale = localScaleT.localScale * localScale;
        return projektil;
    }
    /// <summary>
    /// Adds speed and vertical spread: x is scaled by 0.8 × speed, and y by a random factor of 0.8
    /// ± inaccuracy times speed; with inaccuracy 0.2 the y factor falls between 0.6 and 1.0.
    /// </summary>
    public Rigidbody2D SpawnProjektilToPlayer(int projektilArt, Vector2 ursprung, int anzahlKollisionen, Vector2 localScale, float inaccuracy, float speed)
    {
        GameObject player;

        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 richtung = player.transform.position - new Vector3(ursprung.x, ursprung.y, 0f); //karthesy
        richtung = richtung * new Vector2(0.8f * speed, Random.Range(0.8f - inaccuracy, 0.8f + inaccuracy) * speed);
        Rigidbody2D projektil;
        if (projektilArt == Konstanten.KOLLISION) { projektil = SpawnKollisionen(ursprung, richtung, anzahlKollisionen); }
        else if (projektilArt == Konstanten.HAT) {
            // Here the warning runs at 1.35× rather than 1.2×.
            Transform localScaleF = Spawn(Konstanten.WARN_HAT, ursprung, richtung * 1.35f).transform;
            localScaleF.localScale = localScaleF.localScale * localScale;
            projektil = Spawn(projektilArt, ursprung, richtung);
        }
        else projektil = Spawn(projektilArt, ursprung, richtung);
        Transform localScaleT = projektil.transform;
        localScaleT.localScale = localScaleT.localScale * localScale;
        return projektil;
    }

    /// <summary>
    /// Repeats the two-shot flanking pattern wieOft times, counted in momentanAktiv.
    /// </summary>
    public IEnumerator SpawnProjekilExceptToPlayer(int projektilArt, int wieOft, float abstand, Vector2 ursprung, Vector2 localScale, float inaccuracy, float speed, float abweichung)
    {
        momentanAktiv += 1;
        for (int i = 0; i < wieOft; i++)
        {
            SpawnProjektilExceptToPlayer(projektilArt, ursprung, localScale, inaccuracy, speed, abweichung);
            if (i == wieOft - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Fires two shots on either side of the aimed line instead of at it, leaving a vertical gap of
    /// at least twice abweichung in their vertical velocity around the direct path.
    /// </summary>
    public Rigidbody2D SpawnProjektilExceptToPlayer(int projektilArt, Vector2 ursprung, Vector2 localScale, float inaccuracy, float speed, float abweichung)
    {
        GameObject player;

        player = GameObject.FindGameObjectWithTag("Player");
        Vector2 richtung = player.transform.position - new Vector3(ursprung.x, ursprung.y, 0f); //karthesy
        richtung = richtung * new Vector2(0.8f*speed, speed * 0.8f);
        // The upper shot adds abweichung to abweichung + inaccuracy to the aimed vertical speed;
        // with abweichung 1 and inaccuracy 0.5 that is +1 to +1.5.
        Transform localScaleT = Spawn(projektilArt, ursprung, richtung + new Vector2(0f, Random.Range(abweichung, abweichung + inaccuracy))).transform;
        localScaleT.localScale = localScaleT.localScale * localScale;

        // The lower shot mirrors it (−1.5 to −1 in the example) and is the one returned.
        Rigidbody2D projektil = Spawn(projektilArt, ursprung, richtung + new Vector2(0f, Random.Range(-abweichung-inaccuracy, -abweichung)));

        Transform localScaleP = projektil.transform;
        localScaleP.localScale = localScaleP.localScale * localScale;
        return projektil;
    }

    /// <summary>
    /// Waits for an already moving bomb body to reach boomPoint.x from the right, hides it, then
    /// fires anzahl volleys of eight shots in every compass and diagonal direction from boomPoint.
    /// </summary>
    public IEnumerator Bomb(int projektilArt, Vector2 boomPoint, float speed, float anzahl, float abstand, Rigidbody2D bomb, float waitTime)
    {
        momentanAktiv += 1;
        bool explodiert = false;
        // The initial delay comes before the first position check, and the counter is already
        // raised during it.
        yield return new WaitForSeconds(waitTime);
        while (explodiert == false)
        {
            // If the bomb is destroyed before reaching the point, Unity's bool conversion is
            // false, so the counter is released and nothing explodes.
            if (!bomb) { momentanAktiv -= 1; yield break; }
            // The position is checked only every 0.1 s, so the bomb may be somewhat past boomPoint
            // when it is hidden, but the burst still starts exactly at boomPoint.
            if (bomb.transform.position.x <= boomPoint.x && explodiert == false)
            {
                // The bomb is deactivated, not destroyed, so the object still exists afterwards.
                bomb.gameObject.SetActive(false);
                explodiert = true;
            }
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < anzahl; i++)
        {
            // Diagonal shots use (±speed, ±speed) without normalising, so they fly √2 times faster
            // than the four straight ones; with speed 3, straight shots move at 3 and diagonals at
            // about 4.24.
            Spawn(projektilArt, boomPoint, new Vector2(0f * speed, 1f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(0f * speed, -1f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(1f * speed, 0f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(1f * speed, 1f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(1f * speed, -1f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(-1f * speed, 0f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(-1f * speed, 1f * speed));
            Spawn(projektilArt, boomPoint, new Vector2(-1f * speed, -1f * speed));
            // anzahl is a float compared against the integer counter; the decrement sits on the
            // last volley before its trailing wait, as in the other waves.
            if (i == anzahl - 1)
                momentanAktiv -= 1;
            yield return new WaitForSeconds(abstand);
        }
    }
}
