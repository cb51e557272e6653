/*
 * Checks road props that react to the player's car: a checkpoint guide arrow, a train crossing
 * with its signal, a tow hitch and a bus stop. Each test builds its objects with Scene.Make and
 * steps the host once so they wake. It then sends OnTriggerEnter or OnCollisionEnter messages by
 * hand and runs time where a prop acts over seconds.
 */
using UnityEngine;
using Xunit;

public class RoadFeatureTests
{
	public RoadFeatureTests() { EngineHost.Reset(); }

	[Fact]
	public void PassingACheckpointTurnsTheArrowTowardTheNextOne()
	{
		// No component is given a reference to the arrow; the test only reads its transform and
		// whether it is active.
		GameObject arrow = Scene.Make("CheckpointArrow");
		GameObject route = Scene.Make("Checkpoints");
		route.AddComponent<Checkpointer>();
		// The checkpoints are children of the route, named 1 and 2 in passing order.
		GameObject first = Scene.Make("1", route);
		GameObject second = Scene.Make("2", route);
		first.transform.position = new Vector3(0, 0, 20);
		// The second checkpoint is 40 units to the side of the first, so aiming at it takes a real
		// turn away from the first.
		second.transform.position = new Vector3(40, 0, 20);
		first.AddComponent<CheckpointCollision>();
		second.AddComponent<CheckpointCollision>();
		Collider car = Scene.Car();
		EngineHost.Step();

		first.SendMessage("OnTriggerEnter", car);
		// Five seconds gives the arrow time to turn, and a dot product above 0.99 allows at most
		// about 8 degrees of error.
		EngineHost.Run(5f);

		Vector3 toSecond = (second.transform.position - arrow.transform.position).normalized;
		Assert.True(Vector3.Dot(arrow.transform.forward, toSecond) > 0.99f);
		second.SendMessage("OnTriggerEnter", car);
		// Passing the last checkpoint hides the arrow.
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void TheCarAtTheCrossingStartsTheTrainsAndTheSignalSwitchesItsLights()
	{
		GameObject crossing = Scene.Make("Crossing");
		var trigger = crossing.AddComponent<Train_Trigger>();
		Animator trainA = Scene.Make("TrainA").AddComponent<Animator>();
		Animator trainB = Scene.Make("TrainB").AddComponent<Animator>();
		// The trains start disabled, so enabling them shows that the crossing fired.
		trainA.enabled = trainB.enabled = false;
		trigger.allTrainAnimators = new[] { trainA, trainB };
		var signal = Scene.Make("Signal").AddComponent<TrainSignal_Trigger>();
		GameObject red = Scene.Make("Red"), green = Scene.Make("Green");
		red.SetActive(false);
		signal.RedSignalObjects = new[] { red };
		signal.GreenSignalObjects = new[] { green };
		EngineHost.Step();

		crossing.SendMessage("OnTriggerEnter", Scene.Car());
		// With these arguments the red lights are expected on and the green ones off.
		signal.SendMessage("RedSignalOn", 1);
		signal.SendMessage("GreenSignalOn", 0);

		Assert.True(trainA.enabled && trainB.enabled);
		Assert.True(red.activeSelf);
		Assert.False(green.activeSelf);
	}

	[Fact]
	public void ATowCarHittingTheHitchIsConnectedToTheJoint()
	{
		GameObject hitch = null;
		// Built in one callback, so the joint is assigned before Tow_Trigger wakes.
		EngineHost.Build(() =>
		{
			hitch = Scene.Make("Hitch");
			hitch.AddComponent<Rigidbody>();
			var joint = hitch.AddComponent<HingeJoint>();
			hitch.AddComponent<Tow_Trigger>().J = joint;
		});
		HingeJoint hinge = hitch.GetComponent<HingeJoint>();
		// Until a tow car arrives, the hinge is connected to the hitch's own rigidbody.
		Assert.Same(hitch.GetComponent<Rigidbody>(), hinge.connectedBody);
		Collider towCar = Scene.Car("Tow_car");
		towCar.transform.localPosition = new Vector3(0, 1, -3);

		hitch.SendMessage("OnCollisionEnter", new Collision(towCar));

		Assert.Same(towCar.GetComponent<Rigidbody>(), hinge.connectedBody);
		// The car's local position (0, 1, -3) becomes the anchor, with auto-configuration turned
		// off so the joint keeps it.
		Assert.Equal(new Vector3(0, 1, -3), hinge.connectedAnchor);
		Assert.False(hinge.autoConfigureConnectedAnchor);
	}

	[Fact]
	public void TheCarAtTheBusStopStartsTheStopAndLightsTheTailLightsForTenSeconds()
	{
		GameObject stop = Scene.Make("BusStop");
		var box = stop.AddComponent<BoxCollider>();
		var trigger = stop.AddComponent<BusStopTrigger>();
		trigger.stop1 = Scene.Make("Stop1").AddComponent<Animator>();
		trigger.stop2 = Scene.Make("Stop2").AddComponent<Animator>();
		trigger.stop1.enabled = trigger.stop2.enabled = false;
		trigger.tailLights = Scene.Make("TailLights");
		trigger.tailLights.SetActive(false);
		EngineHost.Step();

		stop.SendMessage("OnTriggerEnter", Scene.Car());

		Assert.True(trigger.stop1.enabled && trigger.stop2.enabled);
		Assert.True(trigger.tailLights.activeSelf);
		// The box collider is switched off, so the stop fires only once.
		Assert.False(box.enabled);
		// At 9.5 seconds the lights are still on and at 10.5 seconds they are off, which brackets
		// a ten-second hold.
		EngineHost.Run(9.5f);
		Assert.True(trigger.tailLights.activeSelf);
		EngineHost.Run(1f);
		Assert.False(trigger.tailLights.activeSelf);
	}
}
