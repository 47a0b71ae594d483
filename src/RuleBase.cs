using System;
using System.Collections.Generic;

public abstract class RuleBase
{
	public RuleBase(int kind, IEnumerable<Annotation> annotations) { throw new NotImplementedException(); }
}
