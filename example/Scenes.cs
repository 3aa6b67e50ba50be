/*
 * Builds the scenes on demand: Register stores Title and Game as builders for build indices 0 and
 * 1, and SceneManager runs one when a queued load reaches a frame's end. Each builder creates
 * objects with new GameObject, which places them straight into the scene, then links scripts to
 * one another through their public fields. A prefab is built whole, children included, before
 * Engine.Prefab takes the whole tree out of the scene, so only the copies that Instantiate makes
 * later take part in frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Lays out the title scene (build index 0) and the game scene (build index 1) with the real scripts,
// as the editor would; prefabs are kept out of the scene.
public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddScene(0, Title);
        SceneManager.AddScene(1, Game);
    }

    private static void Title()
    {
        // The prompt exists before Title so it can be handed to SpawnPressToStart through its ob
        // field.
        GameObject prompt = new GameObject("PressToStart");
        GameObject title = new GameObject("Title");
        title.AddComponent<StartGameText>();
        title.AddComponent<SpawnPressToStart>().ob = prompt;
    }

    private static void Game()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        // The stub's ScreenToWorldPoint adds the camera position to the result, so this z of -10
        // ends up in every point taken from the mouse.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("Game").AddComponent<StartGameText>();
        // Walls are named Wall1 to Wall4 in this order, so Wall2 sits at (5, 0) and Wall4 at (-12,
        // 0); the tests rely on these names and places.
        Vector2[] places = { new Vector2(0f, 2.5f), new Vector2(5f, 0f), new Vector2(0f, -7.5f), new Vector2(-12f, 0f) };
        for (int i = 0; i < places.Length; i++)
        {
            // Walls stay dark until the footstep dust lights them.
            GameObject wall = Make("Wall" + (i + 1), "wall");
            wall.transform.position = places[i];
            wall.AddComponent<Image>().color = Color.black;
            wall.AddComponent<colorChange>();
            wall.AddComponent<TestSriptCollisionPart>();
        }

        GameObject hero = new GameObject("Hero");
        hero.AddComponent<Movement>().rigit2dReference = hero.AddComponent<Rigidbody2D>();
        Walking walking = hero.AddComponent<Walking>();
        walking.AudioSRC = hero.AddComponent<AudioSource>();
        // The clips carry only a name, which the AudioSource stub prints as "plays left" or "plays
        // right".
        walking.left = new AudioClip { name = "left" };
        walking.right = new AudioClip { name = "right" };
        SpawnElect spawn = hero.AddComponent<SpawnElect>();
        spawn.target = hero.transform;

        GameObject stepLeft = Make("StepLeft");
        stepLeft.AddComponent<Disaper>();
        // The field holds the prefab's transform, so Instantiate called with it returns the copy's
        // transform rather than its GameObject.
        walking.prefabStepLeft = Engine.Prefab(stepLeft).transform;
        GameObject stepRight = Make("StepRight");
        stepRight.AddComponent<Disaper>();
        walking.prefabStepRight = Engine.Prefab(stepRight).transform;
        GameObject dust = Make("Dust");
        dust.AddComponent<ParticleSystem>();
        dust.AddComponent<collisionDetect>();
        dust.AddComponent<Disaper>();
        walking.prefabParticleStep = Engine.Prefab(dust).transform;

        GameObject cast = Make("Cast", "Cast");
        // Instantiate clones children too, and only the root is renamed, so each copy of Cast
        // keeps a child still called SpellCast.
        Make("SpellCast", "spellCast", cast.transform).AddComponent<ParticleSystem>();
        spawn.ElectPrefab = Engine.Prefab(cast);
        GameObject shot = Make("Line", "Line");
        // The four children are named Line0 to Line3, each with its own particle system and
        // detectElCollision; copies keep these names.
        for (int i = 0; i < 4; i++)
        {
            GameObject line = Make("Line" + i, "ParticalLine", shot.transform);
            line.AddComponent<ParticleSystem>();
            line.AddComponent<detectElCollision>();
        }
        spawn.ShootPrefab = Engine.Prefab(shot);
    }

    private static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
    {
        GameObject made = new GameObject(name);
        // Tags default to Untagged, the same default GameObject itself uses.
        made.tag = tag;
        if (parent != null)
        {
            made.transform.SetParent(parent);
        }
        return made;
    }
}
