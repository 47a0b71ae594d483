// Resolver that takes its values from a value function
sealed class ValueFunctionNode : ResolverBase {
	ValueFunction valueFunction;
	public ValueFunctionNode(ListViewHost host) : base(host) {
	}

	public ValueFunction GetValueFunction() {
		return valueFunction;
	}

	public void SetValueFunction(ValueFunction value) {
		valueFunction = value;
	}

	/// <summary>
	/// Returns null while no value function is set; otherwise passes the index straight to it.
	/// </summary>
	public override object ResolveValue(int i) {
		if (GetValueFunction() == null) return null;
		return GetValueFunction().Invoke(i);
	}

	/// <summary>
	/// Delegates to the shared ResolverBase.FindIndex, passing this node as the resolver.
	/// </summary>
	public override int ResolveNamed(string str, int base_, int controlPt, ListColumn column) {
		return ResolverBase.FindIndex(str, base_, controlPt, column, this);
	}
}
