/*
 * Abstract base holding a kind number and its own copy of the annotations, which is empty when
 * null is passed.
 */
using System.Collections.Generic;

public abstract class RuleBase
{
	private int kind;
	private List<Annotation> annotations;

	public RuleBase(int kind, IEnumerable<Annotation> annotations)
	{
		this.kind = kind;
		this.annotations = annotations == null ? new List<Annotation>() : new List<Annotation>(annotations);
	}
}
