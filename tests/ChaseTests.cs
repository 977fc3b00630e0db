using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChaseTests
{
    [Fact]
    public void BigDoorOpensForARunnerAndClosesWhenHeLeaves()
    {
        Engine.Reset();
        GameObject door = null, trigger = null, runner = null;
        SceneManager.Register("Level03", () =>
        {
            door = new GameObject("big door");
            door.AddComponent<Animator>();
            trigger = new GameObject("door trigger");
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<DoorAnimationTrigger>().bigDoor = door;
            runner = new GameObject("Runner") { tag = "Runner" };
            runner.AddComponent<CapsuleCollider>();
        });
        SceneManager.LoadScene("Level03");

        trigger.SendMessage("OnTriggerEnter", runner.GetComponent<Collider>());
        Assert.True(door.GetComponent<Animator>().GetBool("OpenDoor"));
        Assert.False(door.GetComponent<Animator>().GetBool("CloseDoor"));

        trigger.SendMessage("OnTriggerExit", runner.GetComponent<Collider>());
        Assert.False(door.GetComponent<Animator>().GetBool("OpenDoor"));
        Assert.True(door.GetComponent<Animator>().GetBool("CloseDoor"));
    }
}
