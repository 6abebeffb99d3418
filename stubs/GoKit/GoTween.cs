// Stand-in for GoKit (tween library): AbstractGoTween, GoTween (one target over a duration) and GoTweenChain (tweens one after another).
using System;
using System.Collections.Generic;

public abstract class AbstractGoTween
{
	internal enum State { Paused, Running, Complete, Destroyed }

	public int id;
	public float timeScale = 1f;
	/// <summary>Go drops the tween from its list once it completes.</summary>
	public bool autoRemoveOnComplete = true;

	internal State state = State.Paused;
	internal GoTweenChain parent;
	internal Action<AbstractGoTween> onCompleteHandler;

	internal bool finished { get { return state == State.Complete || state == State.Destroyed; } }

	public void setOnCompleteHandler(Action<AbstractGoTween> handler) { onCompleteHandler += handler; }

	/// <summary>Starts or resumes the tween; one not yet handed to Go is added to it.</summary>
	public void play()
	{
		if (finished) return;
		state = State.Running;
		if (parent == null) Go.addTween(this);
	}

	public void pause() { if (state == State.Running) state = State.Paused; }

	/// <summary>Stops the tween where it is, without callbacks.</summary>
	public void destroy()
	{
		state = State.Destroyed;
		Go.removeTween(this);
	}

	/// <summary>Jumps to the end: final values set, onComplete called.</summary>
	public abstract void complete();

	/// <summary>Advances by dt seconds (already scaled by Time.timeScale); returns the time left over once finished.</summary>
	internal abstract float update(float dt);

	/// <summary>Back to the start, for a chain that plays again.</summary>
	internal abstract void reset();

	protected void finish()
	{
		state = State.Complete;
		onCompleteHandler?.Invoke(this);
		if (autoRemoveOnComplete && parent == null) Go.removeTween(this);
	}
}

public class GoTween : AbstractGoTween
{
	internal readonly object target;
	readonly float duration, delay;
	readonly int iterations;
	readonly GoLoopType loopType;
	readonly GoEaseType easeType;
	readonly List<AbstractTweenProperty> properties;
	readonly Action<AbstractGoTween> onInitHandler, onBeginHandler, onIterationStartHandler, onIterationEndHandler, onUpdateHandler;
	object[] states;
	float elapsed;
	int iteration;
	bool inited, begun;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		id = config.id;
		properties = new List<AbstractTweenProperty>(config.properties);
		onInitHandler = config.onInitHandler;
		onBeginHandler = config.onBeginHandler;
		onIterationStartHandler = config.onIterationStartHandler;
		onIterationEndHandler = config.onIterationEndHandler;
		onUpdateHandler = config.onUpdateHandler;
		onCompleteHandler = config.onCompleteHandler + onComplete;
	}

	internal override float update(float dt)
	{
		if (state != State.Running) return 0f;
		// A tween whose engine object was destroyed is dropped; a plain wait still calls back.
		if (properties.Count > 0 && target is UnityEngine.Object o && o == null) { destroy(); return dt; }
		if (!inited) { inited = true; onInitHandler?.Invoke(this); }
		elapsed += dt * timeScale;
		if (elapsed < delay) return 0f;
		if (!begun) begin();
		if (duration <= 0f) { complete(); return (elapsed - delay) / timeScale; }
		float local = elapsed - delay;
		while (state == State.Running)
		{
			if (local < (iteration + 1) * duration)
			{
				apply(progress(iteration, local / duration - iteration), false);
				onUpdateHandler?.Invoke(this);
				return 0f;
			}
			bool last = iterations >= 0 && iteration + 1 >= iterations;
			apply(progress(iteration, 1f), last);
			onUpdateHandler?.Invoke(this);
			onIterationEndHandler?.Invoke(this);
			iteration++;
			if (last) { finish(); return (local - iteration * duration) / timeScale; }
			onIterationStartHandler?.Invoke(this);
		}
		return 0f;
	}

	public override void complete()
	{
		if (finished) return;
		if (!begun) begin();
		// An endless loop ends where a whole cycle does: a ping-pong back at the start.
		int lastIteration = iterations > 0 ? iterations - 1 : loopType == GoLoopType.RestartFromBeginning ? 0 : 1;
		apply(progress(lastIteration, 1f), true);
		finish();
	}

	internal override void reset()
	{
		state = State.Running;
		elapsed = 0f;
		iteration = 0;
		inited = begun = false;
	}

	void begin()
	{
		begun = true;
		onBeginHandler?.Invoke(this);
		states = new object[properties.Count];
		for (int i = 0; i < states.Length; i++) states[i] = properties[i].Begin(target);
		onIterationStartHandler?.Invoke(this);
	}

	float progress(int iteration, float t)
	{
		return loopType != GoLoopType.RestartFromBeginning && iteration % 2 == 1 ? 1f - t : t;
	}

	void apply(float t, bool final)
	{
		float eased = GoEase.Evaluate(easeType, t);
		for (int i = 0; i < states.Length; i++) properties[i].Apply(states[i], eased, final);
	}
}

public class GoTweenCollectionConfig
{
	internal int iterations = 1;

	public GoTweenCollectionConfig setIterations(int iterations) { this.iterations = iterations; return this; }
}

public class GoTweenChain : AbstractGoTween
{
	readonly List<AbstractGoTween> items = new List<AbstractGoTween>();
	readonly int iterations;
	int index, iteration;

	public GoTweenChain() : this(new GoTweenCollectionConfig()) { }

	public GoTweenChain(GoTweenCollectionConfig config) { iterations = config.iterations; }

	internal IEnumerable<AbstractGoTween> children { get { return items; } }

	/// <summary>Adds a tween to run after the ones before it; the chain runs it from now on, not Go.</summary>
	public GoTweenChain append(AbstractGoTween tween)
	{
		Go.removeTween(tween);
		tween.parent = this;
		if (tween.state == State.Paused) tween.state = State.Running;
		items.Add(tween);
		return this;
	}

	public GoTweenChain appendDelay(float seconds) { return append(new GoTween(null, seconds, new GoTweenConfig())); }

	internal override float update(float dt)
	{
		if (state != State.Running) return 0f;
		float step = dt * timeScale;
		while (true)
		{
			for (; index < items.Count; index++)
			{
				AbstractGoTween tween = items[index];
				if (tween.finished) continue;
				step = tween.update(step);
				if (!tween.finished) return 0f;
			}
			iteration++;
			if (iterations >= 0 && iteration >= iterations) { finish(); return step / timeScale; }
			index = 0;
			foreach (AbstractGoTween tween in items) tween.reset();
		}
	}

	public override void complete()
	{
		if (finished) return;
		for (; index < items.Count; index++) items[index].complete();
		finish();
	}

	internal override void reset()
	{
		state = State.Running;
		index = iteration = 0;
		foreach (AbstractGoTween tween in items) tween.reset();
	}
}
