// The scene table's enemies: a prefab for each of the fourteen enemy scripts, registered under its
// name for the spawn command and the level's waves, with the children and fields the scripts look
// up; the money, explosion and text prefabs they share; the path objects the spawners hand over
// (each child a segment of four points: start, two controls, end); and the bosses' minions.
using System;
using UnityEngine;

public static partial class Scenes
{
    static GameObject enemyMoney;
    static GameObject enemyExplosion;
    static GameObject enemyCritical;
    static GameObject enemyStun;

    static partial void Enemies()
    {
        enemyMoney = Engine.Prefab("Money");
        enemyMoney.AddComponent<MoneyMove>();
        enemyExplosion = Engine.Prefab("Explosion");
        enemyCritical = Engine.Prefab("CriticalText");
        enemyCritical.AddComponent<TextEffectScript>();
        enemyStun = Engine.Prefab("StunText");
        enemyStun.AddComponent<TextEffectScript>();

        // Swarmers loop close around the ship, copters wider; a spawned swarmer takes its own path.
        // The bosses pick path1 and path8 for the lower left quarter, path2 and path7 the upper
        // right, path3 and path5 the upper left, path4 and path6 the lower right, so each starts
        // in its quarter.
        var swarmerPaths = new GameObject[8];
        var quarters = new[] { 225, 45, 135, 315, 135, 315, 45, 225 };
        for (var i = 0; i < 8; i++)
        {
            swarmerPaths[i] = Path("Path" + (i + 1), 4, quarters[i], i < 4 ? 90 : -90);
        }
        var copterPaths = new GameObject[4];
        for (var i = 0; i < 4; i++)
        {
            copterPaths[i] = Path("PathC" + (i + 1), 6, 45 + 90 * i, 90);
        }
        var swarmerPath = Path("PathSwarmer", 4, 90, 90);
        // The Mothership's chargers: it turns these toward a spawn point and moves their first
        // point there; the left one loops clockwise, the right one counterclockwise.
        Path("PathMotherL", 6, 180, -90);
        Path("PathMotherR", 6, 0, 90);

        var charger = Enemy<ChargerScript>("Charger").gameObject;
        Model("chargerBot", charger);
        var chargerHard = Enemy<ChargerScriptHard>("ChargerHard").gameObject;
        Model("chargerBot", chargerHard);

        var swarmer = Enemy<SwarmerScript>("Swarmer").gameObject;
        Model("swarmer", swarmer);
        paths[swarmer] = swarmerPath;
        var swarmerHard = Enemy<SwarmerScriptHard>("SwarmerHard").gameObject;
        Model("swarmer", swarmerHard);
        paths[swarmerHard] = swarmerPath;

        var copter = Enemy<CopterScript>("Copter").gameObject;
        Gunship(copter);
        var copterHard = Enemy<CopterScriptHard>("CopterHard").gameObject;
        Gunship(copterHard);

        Bomber(Enemy<ProBomber>("ProBomber", false).gameObject);
        Bomber(Enemy<ProBomberHard>("ProBomberHard", false).gameObject);

        var dirigible = Enemy<DirigibleScript>("Dirigible");
        Phazer(dirigible.gameObject);
        MinionPaths(dirigible, swarmerPaths, copterPaths);
        dirigible.smallennemy = swarmer;
        dirigible.biggerennemy = copter;
        dirigible.Chargerennemy = charger;
        var dirigibleHard = Enemy<DirigibleScriptHard>("DirigibleHard");
        Phazer(dirigibleHard.gameObject);
        MinionPaths(dirigibleHard, swarmerPaths, copterPaths);
        dirigibleHard.smallennemy = swarmerHard;
        dirigibleHard.biggerennemy = copterHard;
        dirigibleHard.Chargerennemy = chargerHard;

        var dopler = Enemy<DoplerScript>("Dopler");
        Gunship(dopler.gameObject);
        dopler.Poz = Part("Poz", dopler.gameObject).AddComponent<ParticleSystem>();
        dopler.Poz2 = Part("Poz2", dopler.gameObject).AddComponent<ParticleSystem>();
        dopler.in1 = Model("in1", dopler.gameObject);
        dopler.in2 = Model("in2", dopler.gameObject);
        dopler.in3 = Model("in3", dopler.gameObject);
        dopler.minion = charger;
        dopler.DefPath2 = copterPaths[0];
        var doplerHard = Enemy<DoplerScriptHard>("DoplerHard");
        Gunship(doplerHard.gameObject);
        doplerHard.Poz = Part("Poz", doplerHard.gameObject).AddComponent<ParticleSystem>();
        doplerHard.Poz2 = Part("Poz2", doplerHard.gameObject).AddComponent<ParticleSystem>();
        doplerHard.in1 = Model("in1", doplerHard.gameObject);
        doplerHard.in2 = Model("in2", doplerHard.gameObject);
        doplerHard.in3 = Model("in3", doplerHard.gameObject);
        doplerHard.minion = chargerHard;
        doplerHard.DefPath2 = copterPaths[0];

        var mothership = Enemy<MothershipScript>("Mothership");
        Bam(mothership.gameObject);
        mothership.Poz = Part("Poz", mothership.gameObject).AddComponent<ParticleSystem>();
        mothership.Poz2 = Part("Poz2", mothership.gameObject).AddComponent<ParticleSystem>();
        mothership.in1 = Model("in1", mothership.gameObject);
        mothership.in2 = Model("in2", mothership.gameObject);
        MinionPaths(mothership, swarmerPaths, copterPaths);
        mothership.DefPath2 = copterPaths[0];
        mothership.smallennemy = swarmer;
        mothership.biggerennemy = copter;
        mothership.Chargerennemy = charger;
        mothership.Dirigible = dirigible.gameObject;
        var mothershipHard = Enemy<MothershipScriptHard>("MothershipHard");
        Bam(mothershipHard.gameObject);
        mothershipHard.Poz = Part("Poz", mothershipHard.gameObject).AddComponent<ParticleSystem>();
        mothershipHard.Poz2 = Part("Poz2", mothershipHard.gameObject).AddComponent<ParticleSystem>();
        mothershipHard.in1 = Model("in1", mothershipHard.gameObject);
        mothershipHard.in2 = Model("in2", mothershipHard.gameObject);
        MinionPaths(mothershipHard, swarmerPaths, copterPaths);
        mothershipHard.DefPath2 = copterPaths[0];
        mothershipHard.smallennemy = swarmerHard;
        mothershipHard.biggerennemy = copterHard;
        mothershipHard.Chargerennemy = chargerHard;
        mothershipHard.DirigibleHard = dirigibleHard.gameObject;
    }

    /// <summary>
    /// An enemy prefab tagged Enemy, as SuperWeapons and the splash look enemies up: a renderer
    /// for its visibility, a collider for the shots (the bomber's are on its parts), the health
    /// bar and the shared prefabs. It waits above the view, where a spawn without a place puts it.
    /// </summary>
    static T Enemy<T>(string name, bool collider = true) where T : EnemyScript
    {
        var go = Engine.Prefab(name);
        go.tag = "Enemy";
        go.transform.position = new Vector3(0, 8, 0);
        go.AddComponent<Renderer>();
        if (collider)
        {
            go.AddComponent<Collider>();
        }
        var enemy = go.AddComponent<T>();
        enemy.Moneyy = enemyMoney;
        enemy.expPreff = enemyExplosion;
        enemy.criticaltext = enemyCritical;
        enemy.stuntxt = enemyStun;
        Part("HealthHolder", Part("fullHP", go));
        prefabs[name] = go;
        return enemy;
    }

    /// <summary>
    /// The copter's and the Dopler's model and gun: the Cannon shoots along the ship's local down,
    /// which their headings turn to the player.
    /// </summary>
    static void Gunship(GameObject go)
    {
        Model("assaultBot", go);
        Flash(go);
        var cannon = Part("Cannon", go, 0, -0.6f);
        cannon.transform.localRotation = Quaternion.Euler(90, 0, 0);
        cannon.AddComponent<ParticleEmitter>();
    }

    /// <summary>
    /// The bomber's model (its drill the first child's first child) and its two hit parts, which
    /// pass hits on to ChildCollision: the Driller at the nose takes full damage, the Shield behind
    /// it a third. The nose points away from the ship until the bomber turns in to drill.
    /// </summary>
    static void Bomber(GameObject go)
    {
        Model("bit", Model("drill", Model("bomberBot", go)));
        var driller = Part("Driller", go, 0, 0.45f);
        driller.transform.localScale = new Vector3(0.6f, 0.5f, 1);
        driller.AddComponent<Collider>();
        driller.AddComponent<ProBomberDmg>();
        var shield = Part("Shield", go, 0, -0.25f);
        shield.transform.localScale = new Vector3(1, 0.7f, 1);
        shield.AddComponent<Collider>();
        shield.AddComponent<ProBomberDmg>();
    }

    /// <summary>
    /// The Dirigible's model, spawner glow and gun flash.
    /// </summary>
    static void Phazer(GameObject go)
    {
        Model("phazer", go);
        Model("spawn_glow", go);
        Flash(go);
    }

    /// <summary>
    /// The mothership: BAM1_group holds its hit parts, the two arms first (child 0 is switched on
    /// to be hit) and the head, each passing hits to ChildCollision; the spawn points and glows
    /// sit under the arms, the gun below the body.
    /// </summary>
    static void Bam(GameObject go)
    {
        var group = Part("BAM1_group", go);
        var left = HitPart("leftSide1", group, -1.5f, 0);
        Model("bodyBackLeft", left);
        Model("bodySideLeft", left);
        var right = HitPart("rightSide1", group, 1.5f, 0);
        Model("bodyBackRight", right);
        Model("bodySideRight", right);
        HitPart("BodyHead", group, 0, -0.8f).AddComponent<Renderer>();
        Model("assaultBot", Part("Holder", go));
        Part("SpawnL", go, -1.5f, -0.8f);
        Part("SpawnR", go, 1.5f, -0.8f);
        Model("spawn_glowL", go).GetComponent<Renderer>().enabled = false;
        Model("spawn_glowR", go).GetComponent<Renderer>().enabled = false;
        Flash(go);
        var cannon = Part("Cannon", go, 0, -1.4f);
        cannon.transform.localRotation = Quaternion.Euler(90, 0, 0);
        cannon.AddComponent<ParticleEmitter>();
    }

    static GameObject HitPart(string name, GameObject parent, float x, float y)
    {
        var part = Part(name, parent, x, y);
        part.AddComponent<Collider>();
        part.AddComponent<MothershipPartsScript>();
        return part;
    }

    /// <summary>
    /// A boss's minion paths: path1..path8 for the swarmers, pathC1..pathC4 for the copters.
    /// </summary>
    static void MinionPaths(EnemyScript boss, GameObject[] swarmerPaths, GameObject[] copterPaths)
    {
        for (var i = 0; i < swarmerPaths.Length; i++)
        {
            boss.GetType().GetField("path" + (i + 1)).SetValue(boss, swarmerPaths[i]);
        }
        for (var i = 0; i < copterPaths.Length; i++)
        {
            boss.GetType().GetField("pathC" + (i + 1)).SetValue(boss, copterPaths[i]);
        }
    }

    /// <summary>
    /// A path around the ship: four quarter-circle segments of the radius, from the start angle
    /// turning by turn degrees each (positive counterclockwise), so it loops.
    /// </summary>
    static GameObject Path(string name, float radius, float start, float turn)
    {
        var path = Engine.Prefab(name);
        // Control points this far along the tangents make a cubic close to a quarter circle.
        var handle = 0.5523f * radius * Math.Sign(turn);
        for (var s = 0; s < 4; s++)
        {
            var from = (start + s * turn) * Mathf.Deg2Rad;
            var to = (start + (s + 1) * turn) * Mathf.Deg2Rad;
            var segment = Part("segment" + s, path);
            var p0 = new Vector3((float)Math.Cos(from), (float)Math.Sin(from), 0) * radius;
            var p3 = new Vector3((float)Math.Cos(to), (float)Math.Sin(to), 0) * radius;
            Part("start", segment).transform.localPosition = p0;
            Part("control1", segment).transform.localPosition = p0 + new Vector3(-(float)Math.Sin(from), (float)Math.Cos(from), 0) * handle;
            Part("control2", segment).transform.localPosition = p3 - new Vector3(-(float)Math.Sin(to), (float)Math.Cos(to), 0) * handle;
            Part("end", segment).transform.localPosition = p3;
        }
        prefabs[name] = path;
        return path;
    }

    /// <summary>
    /// A named child of a prefab, at x, y from its parent.
    /// </summary>
    static GameObject Part(string name, GameObject parent, float x = 0, float y = 0)
    {
        var part = parent.transform.Find(name).gameObject;
        part.transform.localPosition = new Vector3(x, y, 0);
        return part;
    }

    /// <summary>
    /// The gun's muzzle flash, shown while the gun fires.
    /// </summary>
    static void Flash(GameObject go)
    {
        Model("Flash", go).GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// A prefab child with a renderer, which the scripts tint, show or hide.
    /// </summary>
    static GameObject Model(string name, GameObject parent)
    {
        var part = Part(name, parent);
        part.AddComponent<Renderer>();
        return part;
    }
}
