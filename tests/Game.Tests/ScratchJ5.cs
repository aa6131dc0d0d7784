using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScratchJ5
{
    static float HP() { var p = GameObject.Find("player").GetComponent<PlayerScript>(); if (p == null) return -1; return (float)typeof(PlayerScript).GetField("HP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p); }

    [Fact]
    public void Explore()
    {
        var log = new StringWriter();
        var who = Environment.GetEnvironmentVariable("J5WHO") ?? "Copter";
        var x = Environment.GetEnvironmentVariable("J5X") ?? "0";
        var y = Environment.GetEnvironmentVariable("J5Y") ?? "-9.5";
        var secs = int.Parse(Environment.GetEnvironmentVariable("J5T") ?? "20");
        var pre = (Environment.GetEnvironmentVariable("J5PRE") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries);
        var mid = (Environment.GetEnvironmentVariable("J5MID") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries);
        using (var run = new Run("BeginScene"))
        {
            log.Write(run.Do(pre));
            log.Write(run.Do("load PlayScene", "wait 0.1"));
            GameObject.Find("Manager").GetComponent<LevelManager>().StopAllCoroutines();
            var pathName = Environment.GetEnvironmentVariable("J5PATH");
            if (pathName != null)
            {
                var g = Scenes.Spawn(Scenes.prefabs[who], new Vector3(float.Parse(x), float.Parse(y), 0));
                g.SendMessage("SetPath", Scenes.prefabs[pathName]);
            }
            else
            log.Write(run.Do("spawn " + who + " " + x + " " + y));
            log.Write(run.Do(mid));
            for (int t = 0; t < secs * 2; t++)
            {
                for (int k = 0; k < 15; k++) { run.host.Frames(1); if (GameObject.FindGameObjectsWithTag("Enemy").Any(e => e.transform.Find("Flash").GetComponent<Renderer>().enabled)) log.WriteLine("  flash at frame " + Engine.frameCount); }
                foreach (var at in (Environment.GetEnvironmentVariable("J5AT") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = at.Split('@');
                    if (float.Parse(parts[0]) == (t + 1) / 2f) log.Write(run.Do(parts[1]));
                }
                var enemies = GameObject.FindGameObjectsWithTag("Enemy");
                log.WriteLine(Application.loadedLevelName + " t=" + (t + 1) / 2f + " HP=" + HP() + " money=" + PlayerScript.money + " rot=" + (GameObject.Find("player").transform.eulerAngles.z) + " " + string.Join(" | ", enemies.Select(e =>
                {
                    var es = e.GetComponent<EnemyScript>();
                    var f = typeof(EnemyScript).GetField("lifePoints", BindingFlags.NonPublic | BindingFlags.Instance);
                    var fr = typeof(EnemyScript).GetField("freezed", BindingFlags.NonPublic | BindingFlags.Instance);
                    var st = typeof(EnemyScript).GetField("stunned", BindingFlags.NonPublic | BindingFlags.Instance);
                    var col = e.GetComponent<Collider>();
                    return e.name + "@" + e.transform.position + " life=" + f.GetValue(es) + (((bool)fr.GetValue(es)) ? " FROZEN" : "") + (((bool)st.GetValue(es)) ? " STUN" : "") + (col.enabled ? "" : " nocol") + (e.transform.Find("Flash").GetComponent<Renderer>().enabled ? " FLASH" : "");
                })));
                {
                    var gun = GameObject.Find("player").GetComponentsInChildren<ParticleSystem>().FirstOrDefault(ps => ps.gameObject.name == "gun(Clone)");
                    if (gun != null)
                    {
                        var ray = new Ray(gun.transform.position, gun.transform.forward);
                        var hits = Engine.Colliding().Select(go => { float d; bool h = go.GetComponent<Collider>().bounds.IntersectRay(ray, out d); return new { go, h, d }; }).Where(q => q.h).OrderBy(q => q.d).Select(q => q.go.name + "(" + q.go.transform.root.name + ")@" + q.d.ToString("0.0"));
                        log.WriteLine("   ray " + ray.origin + " dir " + ray.direction + " hits: " + string.Join(", ", hits));
                    }
                }
                log.WriteLine("   errors: " + string.Join(";", Engine.errors.Select(er => er.Split('\n')[0])));
                Engine.errors.Clear();
            }
        }
        File.WriteAllText("/tmp/j5/trace.txt", log.ToString());
    }
}
